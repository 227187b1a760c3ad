// 009.7: receipt and payment methods, and the lines that the manager makes for them on a financial document.
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_7Tests
{
    // A receive method and a pay method are each listed on their own side only. The manager makes a general line for
    // a general method, which then refuses a cheque method, and a paid cheque for a pay cheque method: drawable
    // (InCash) when it is paid from a payable account, drawn at once (Collect) when its method posts to the bank ledger.
    [Fact]
    public void Job009_7()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var bankLedger = Job009_8Tests.BankLedger(tag);
        var (account, _) = Job009_6Tests.Party(tag);
        var cash = new CRcvPayMethod { Side = ERcvPayMethodSide.Rcv, MethodType = ERcvPayMethodType.General, Dsc = "Cash " + tag, Account = account };
        cash.Save();
        var chq = new CRcvPayMethod { Side = ERcvPayMethodSide.Pay, MethodType = ERcvPayMethodType.Chq, Dsc = "Chq " + tag, Account = account };
        chq.Save();
        var dayChq = new CRcvPayMethod { Side = ERcvPayMethodSide.Pay, MethodType = ERcvPayMethodType.Chq, Dsc = "DayChq " + tag, Account = bankLedger };
        dayChq.Save();

        var rcvMethods = CRcvPayMethod.GetRcvMethods(cache: false);
        var payMethods = CRcvPayMethod.GetPayMethods(cache: false);
        Assert.Contains(rcvMethods, m => m.ID == cash.ID);
        Assert.DoesNotContain(rcvMethods, m => m.ID == chq.ID);
        Assert.Contains(payMethods, m => m.ID == chq.ID);
        Assert.DoesNotContain(payMethods, m => m.ID == cash.ID);

        var mgr = CKernelMgr.Instance();
        var doc = new CFinDoc();
        var line = Assert.IsType<CRcvPayDocGeneral>(mgr.RcvPayDocFactory(doc, cash));
        Assert.Same(doc.GenericDoc, line.GenericDoc);
        Assert.True(line.IsRcv);
        line.Method = chq;
        Assert.False(line.ValidateMethod());
        Assert.Equal(ERcvPayDocDueableStatus.InCash, Assert.IsType<CPayChq>(mgr.RcvPayDocFactory(doc, chq)).Status);
        Assert.Equal(ERcvPayDocDueableStatus.Collect, Assert.IsType<CPayChq>(mgr.RcvPayDocFactory(doc, dayChq)).Status);
    }
}
