// 007.5: a computed month closed with its payroll voucher posted (wages debited, tax and net pay credited), then
// reopened, which takes the voucher back.
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_5Tests
{
    [Fact]
    public void Job007_5()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var (wages, payable) = Job003_1Tests.Accounts("W" + tag);
        var (tax, _) = Job003_1Tests.Accounts("T" + tag);
        var (cycle, first, second) = Job007_3Tests.Setup(tag);
        Job007_3Tests.Compute(cycle);
        cycle = CPersistable.GetX<CWageCycle>(cycle.ID);
        cycle.AddWageDocItem(new CWageDocItem { RowNo = 1, Expr = "Bmdm", Account = wages, AccountNature = EAccountNature.Debit });
        cycle.AddWageDocItem(new CWageDocItem { RowNo = 2, Expr = "Maliat", Account = tax, AccountNature = EAccountNature.Credit });
        cycle.AddWageDocItem(new CWageDocItem { RowNo = 3, Expr = "JmP", Account = payable, AccountNature = EAccountNature.Credit });
        cycle.Save();

        var (closed, _, posted) = CHumanMgr.Instance().CloseWageCycle(cycle.ID, today, 0, true);
        Assert.True(posted);
        closed = CPersistable.GetX<CWageCycle>(cycle.ID);
        Assert.Equal(EDocStatus.Confirm, closed.DocStatus);
        Assert.True(closed.Balanced);
        Assert.Equal(300000000, closed.GenLdItems.Where(x => x.Account.ID == wages.ID).Sum(x => x.Debit));
        Assert.Equal(5000000, closed.GenLdItems.Where(x => x.Account.ID == tax.ID).Sum(x => x.Credit));
        Assert.Equal(295000000, closed.GenLdItems.Where(x => x.Account.ID == payable.ID).Sum(x => x.Credit));
        // A closed month is not computed again.
        Assert.ThrowsAny<Exception>(() => closed.StartCalc().GetAwaiter().GetResult());

        Assert.True(CHumanMgr.Instance().OpenCurrentWageCycle(closed));
        var reopened = CPersistable.GetX<CWageCycle>(cycle.ID);
        Assert.True(reopened.DocStatus < EDocStatus.Confirm);
        Assert.Empty(reopened.GenLdItems);
    }
}
