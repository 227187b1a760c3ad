// 007.9: a loan split into monthly instalments, the month's instalment taken by the payroll (JmA, on the default formulas)
// and marked paid with the row, the remains, and the loan and payroll reports.
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_9Tests
{
    [Fact]
    public void Job007_9()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var (cycle, first, _) = Job007_3Tests.Setup(tag, true);
        var project = CProject.New(null, true);
        project.Name = "P" + tag;
        project.Save();
        var row = cycle.GetEmployeeCycles().Single(x => x.Employee.ID == first.ID);
        row.Project = project;
        row.Save();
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

        // A calculation that stops takes no instalment.
        CFormula.CopyFrom(CImportFormula.GetImportFormulaeFor(new[] { "JmP;NoSuchItem;99" }), false, true);
        cycle.StartCalc().Wait();
        Assert.False(CPersistable.GetX<CWageDebt>(debt.ID).Dues.Single(x => x.DueNo == 1).IsPayed);
        CFormula.CopyFrom(CHumanMgr.GetDefaultFormulae(), true, true);

        Job007_3Tests.Compute(cycle);
        Assert.Equal(10000000, Job007_3Tests.Value(cycle, first, "JmA"));
        Assert.Equal(Job007_3Tests.Value(cycle, first, "JmM") - Job007_3Tests.Value(cycle, first, "JmK"), Job007_3Tests.Value(cycle, first, "JmP"));
        var loan = CPersistable.GetX<CWageDebt>(debt.ID);
        Assert.True(loan.Dues.Single(x => x.DueNo == 1).IsPayed);
        Assert.False(loan.Dues.Single(x => x.DueNo == 2).IsPayed);
        Assert.Equal(15000000, loan.GetRemain(doc.Year, (int)doc.Month));

        // A second calculation of the month takes the instalment once.
        Job007_3Tests.Compute(cycle);
        Assert.Equal(10000000, Job007_3Tests.Value(cycle, first, "JmA"));

        // The month's instalment by employee and by loan; the month's pay rows by project (no grouping asked).
        CHumanMgr.Instance().CurrentWageCycle = cycle;
        Assert.Equal(10000000, CHumanMgr.Instance().RptDueByEmployeeData(first.EmployeeNo, first.EmployeeNo).Single().DueAmount);
        Assert.Equal(10000000, CHumanMgr.Instance().RptDueByDebtData(first.EmployeeNo, first.EmployeeNo, title.ID).Single().DueAmount);
        var ym = doc.YearMonth;
        Assert.Equal(project.ID, CHumanMgr.Instance().RptWageDocData(false, false, false, false, first.EmployeeNo, first.EmployeeNo, ym, ym,
            "", "", "", "", null, false, "", "").Single().ProjectID);

        // A settlement form: worked days beside the same as days:hours:minutes.
        var form = CRedemption.New();
        form.Title = "R" + tag;
        var days = form.NewItem();
        days.Title = "Days";
        days.Expression = "Bmrk";
        var time = form.NewItem();
        time.ColumnNo = 1;
        time.Title = "Time";
        time.Expression = "Bmrk*" + CHumanMgr.Instance().DailyWorkMinutes;
        time.IsDHM = true;
        form.Save();
        var settlement = CHumanMgr.Instance().RptRedemptionData(form.ID, first.EmployeeNo, first.EmployeeNo, false).Single();
        Assert.Equal(30.0, settlement.Value1);
        Assert.Equal("30:0:0", settlement.Value2);
    }
}
