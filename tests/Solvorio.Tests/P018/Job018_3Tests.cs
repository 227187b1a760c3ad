// 018.3: the lifecycle of received cheques and bonds through the treasury's event factories.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Tests.P009;
using Solvorio.Treasury;
using Xunit;

namespace Solvorio.Tests.P018;

[Collection("Program")]
public class Job018_3Tests
{
    // A saved receipt from party of amount for the subject, paid by one line of method; its line is returned.
    internal static (CRcv, T) Receipt<T>(CSubSb party, CRcvSbj sbj, CRcvPayMethod method, double amount) where T : CRcvPayDocDueable
    {
        var (rcv, item) = Job018_1Tests.NewReceipt(party, sbj, method, amount);
        var line = (T)item;
        line.DocNo = "5" + rcv.DocNo;
        line.DueDate = rcv.DocDate;
        rcv.Save();
        return (rcv, line);
    }

    // A cheque received on a receipt is collected into a bank account through the event the manager makes for
    // it, and a promissory note received on another is cancelled, its receipt's lines reversed, and the cancel
    // undone, which returns the note to the cash box.
    [Fact]
    public void Job018_3()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, noteAccount) = Job003_1Tests.Accounts(tag);
        var sbj = Job018_1Tests.RcvSubject(tag, account);
        var mgr = CTreasuryMgr.Instance();

        var chqMethod = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount);
        var (_, chq) = Receipt<CChq>(party, sbj, chqMethod, 1000);
        Assert.Equal(ERcvPayDocDueableStatus.InCash, chq.Status);
        var collect = mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Collected, CPersistable.GetX<CChq>(chq.ID));
        Assert.IsType<CChqCollect>(collect);
        collect.SubSb = bank;
        collect.Save();
        Assert.Equal(ERcvPayDocDueableStatus.Collect, CPersistable.Get<CChq>(chq.ID).Status);

        var noteMethod = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.PromissoryNote, noteAccount);
        var (_, note) = Receipt<CPromissoryNote>(party, sbj, noteMethod, 200);
        var cancel = mgr.RcvBondEventFactory(ERcvPayDocDueableStatus.Returned, CPersistable.GetX<CRcvPayDocDueable>(note.ID));
        Assert.IsType<CRcvBondCancel>(cancel);
        cancel.Save();
        Assert.Equal(ERcvPayDocDueableStatus.Cancel, CPersistable.Get<CRcvPayDocDueable>(note.ID).Status);
        Assert.Contains(cancel.GenLdItems, l => l.Account.ID == noteAccount.ID && l.Credit == 200);
        Assert.Contains(cancel.GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Debit == 200);

        mgr.CancelRcvBondLastEvent(CPersistable.GetX<CRcvPayDocDueable>(note.ID));
        Assert.Equal(ERcvPayDocDueableStatus.InCash, CPersistable.Get<CRcvPayDocDueable>(note.ID).Status);
        Assert.Null(mgr.GetRcvBondLastEvent(CPersistable.GetX<CRcvPayDocDueable>(note.ID), true));
    }

    // Each cheque status the manager is asked for gives its own event: received cheques are transferred, cashed,
    // bounced, returned or refunded, paid cheques drawn or cancelled; a status with no event is refused.
    [Fact]
    public void Job018_3_Events()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, _) = Job003_1Tests.Accounts(tag);
        var mgr = CTreasuryMgr.Instance();
        var (_, chq) = Receipt<CChq>(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount), 100);
        chq = CPersistable.GetX<CChq>(chq.ID);
        Assert.IsType<CChqTransfer>(mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Transferred, chq));
        Assert.IsType<CChqCashCollect>(mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.CollectedInCash, chq));
        Assert.IsType<CChqReject>(mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Rejected, chq));
        Assert.IsType<CChqReturn>(mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Returned, chq));
        Assert.IsType<CChqRefund>(mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Refund, chq));
        Assert.Throws<Exception>(() => mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Spend, chq));

        var pay = mgr.NewPay(CalrenorDateTime.ShamsiToday());
        pay.SubSb = party;
        var payChq = (CPayChq)CKernelMgr.Instance().RcvPayDocFactory(pay, Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.Chq, chqAccount));
        payChq.ChqDeck = CPersistable.GetX<CBankAccount>(bank.ID).ChqDecks.Single();
        payChq.DueDate = pay.DocDate;
        payChq.Amount = 100;
        pay.AddDocItem(payChq);
        payChq.OfferDocNo();
        pay.Save();
        payChq = CPersistable.GetX<CPayChq>(payChq.ID);
        Assert.IsType<CPayChqDraw>(mgr.PayChqEventFactory(ERcvPayDocDueableStatus.Drawed, payChq));
        Assert.IsType<CPayChqCancel>(mgr.PayChqEventFactory(ERcvPayDocDueableStatus.Returned, payChq));
        Assert.IsType<CPayChqCancel>(mgr.PayChqEventFactory(ERcvPayDocDueableStatus.Endorsed, payChq));
        Assert.Throws<Exception>(() => mgr.PayChqEventFactory(ERcvPayDocDueableStatus.Refund, payChq));
    }

    // A cheque transferred to a bank and bounced there: the reject mirrors the transfer's lines, each line's
    // currency amount on the side of its base amount.
    [Fact]
    public void Job018_3_Reject()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, _) = Job003_1Tests.Accounts(tag);
        var mgr = CTreasuryMgr.Instance();
        var (_, chq) = Receipt<CChq>(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount), 700);
        var transfer = mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Transferred, CPersistable.GetX<CChq>(chq.ID));
        transfer.SubSb = bank;
        transfer.Save();
        var reject = mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Rejected, CPersistable.GetX<CChq>(chq.ID), transfer.DocDate);
        reject.Save();
        Assert.Contains(reject.GenLdItems, l => l.Credit == 700);
        Assert.All(reject.GenLdItems, l => Assert.Equal((l.Debit, l.Credit), (l.DebitCurrencyAmount, l.CreditCurrencyAmount)));
    }
}
