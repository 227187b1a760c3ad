// 007.9: a loan split into monthly instalments, the month's instalment taken by the payroll (JmA) and marked paid, the
// remains, and the loan reports.
using Solvorio.Common;
using Solvorio.Human;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_9Tests
{
    [Fact]
    public void Job007_9()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var (cycle, first, _) = Job007_3Tests.Setup(tag);
        var title = new CWageDebtTitle { Code = CWageDebtTitle.GetMaxCode() + 1, Title = "Loan" + tag };
        title.Save();
        var doc = cycle.WageDoc;
        var debt = CWageDebt.New();
        debt.Employee = first;
        debt.DebtTitle = title;
        debt.Amount = 25000000;
        debt.ArrangeDues(debt.Amount, 10000000, doc.YearMonth);
        Assert.Equal(new double[] { 10000000, 10000000, 5000000 }, debt.Dues.OrderBy(x => x.DueNo).Select(x => x.Amount));
        debt.Save();

        Job007_3Tests.Compute(cycle);
        Assert.Equal(10000000, Job007_3Tests.Value(cycle, first, "JmA"));
        Assert.Equal(135000000, Job007_3Tests.Value(cycle, first, "JmP"));
        var loan = CPersistable.GetX<CWageDebt>(debt.ID);
        Assert.True(loan.Dues.Single(x => x.DueNo == 1).IsPayed);
        Assert.False(loan.Dues.Single(x => x.DueNo == 2).IsPayed);
        Assert.Equal(15000000, loan.GetRemain(doc.Year, (int)doc.Month));

        // A second calculation of the month takes the instalment once.
        Job007_3Tests.Compute(cycle);
        Assert.Equal(10000000, Job007_3Tests.Value(cycle, first, "JmA"));

        CHumanMgr.Instance().CurrentWageCycle = cycle;
        var byEmployee = CHumanMgr.Instance().RptDueByEmployee(first.EmployeeNo, first.EmployeeNo);
        Assert.NotNull(byEmployee);
    }
}
