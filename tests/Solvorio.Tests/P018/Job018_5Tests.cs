// 018.5: bank statement lines imported as receipts and payments, their parties found by card number.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Tests.P009;
using Solvorio.Treasury;
using Xunit;

namespace Solvorio.Tests.P018;

[Collection("Program")]
public class Job018_5Tests
{
    // A deposit line of the bank account's statement from a party's card becomes a receipt of that day: the bank
    // line debits the bank ledger for the account and the subject line credits the party, which the statement
    // index also finds by its card number; the bank list shows the account's last booked day.
    [Fact]
    public void Job018_5()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var card = "6037" + DateTime.Now.Ticks.ToString()[^12..];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var bankLedger = Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        party.BDCNO = card;
        party.Save();
        var sbj = Job018_1Tests.RcvSubject(tag, account);
        var method = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, bankLedger);
        var line = new CBankTransactionItem
        {
            BankAccount = bank, ItemDate = CalrenorDateTime.ShamsiToday(), DocNo = tag, Debit = 700,
            Comment = "واريز از کارت " + card, SubSbCode = party.Code,
        };

        var dbs = new DBSession();
        IList<CFinDoc> docs;
        try
        {
            docs = CBankTransactionRcvPay.CreateRcvPayDocs(dbs, true, method, sbj, new List<CBankTransactionItem> { line }, EDocKind.One, bank);
            dbs.Commit();
        }
        finally
        {
            dbs.Close();
        }

        var rcv = CPersistable.GetX<CRcv>(Assert.Single(docs).ID);
        Assert.Equal(party.ID, rcv.SubSb.ID);
        Assert.Contains(rcv.GenLdItems, l => l.Account.ID == bankLedger.ID && l.SubSb.ID == bank.ID && l.Debit == 700);
        Assert.Contains(rcv.GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Credit == 700);
        Assert.Equal(party.ID, CBankTransactionRcvPay.BuildSubSbIndex().CardMap[card].ID);
        var today = CalrenorDateTime.ShamsiToday();
        var info = CBankAccount.GetBanksInfo(today, today).Single(v => Convert.ToInt32(v.GetValue("ID")) == bank.ID);
        Assert.Equal(today, info.GetValue("LastBookDate"));
    }

    // TTMS records raised from subjects: purchase, import and contract-out records of a payment are not returns
    // while their sale and export counterparts are; an unknown subject class gives none, and the tax-off branch
    // refuses them. A confirmed credit document counts in the party's credit while credit documents are in use.
    [Fact]
    public void Job018_5_TTMSAndCredit()
    {
        bool Returned(string name, bool isPay) => ((CTTMSBase)CTTMSTreasuryFactory.NewTTMS("Solvorio.Treasury." + name, isPay)).IsReturned;
        Assert.False(Returned("CTTMSPurchaseTreasury", true));
        Assert.True(Returned("CTTMSPurchaseTreasury", false));
        Assert.True(Returned("CTTMSSaleTreasury", true));
        Assert.False(Returned("CTTMSContractOutTreasury", true));
        Assert.IsType<CTTMSRentTreasury>(CTTMSTreasuryFactory.NewTTMS("Solvorio.Treasury.CTTMSRentTreasury", true));
        Assert.Throws<ArgumentException>(() => CTTMSTreasuryFactory.NewTTMS("Solvorio.Treasury.CRcv", true));

        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Job018_1Tests.Party(tag);
        var rcv = CTreasuryMgr.Instance().NewRcv(CalrenorDateTime.ShamsiToday());
        var item = rcv.NewRcvSbjItem(Job018_1Tests.RcvSubject(tag, account), party);
        Assert.Null(CTTMSTreasuryFactory.SetRcvTTMS(item, rcv));
        item.Sbj.PaySubjectClass = "Solvorio.Treasury.CTTMSSaleTreasury";
        Assert.Same(rcv, ((CTTMSBase)CTTMSTreasuryFactory.SetRcvTTMS(item, rcv)).FinDoc);
        rcv.DocKind = EDocKind.TaxOff;
        Assert.Throws<InvalidOperationException>(() => CTTMSTreasuryFactory.SetRcvTTMS(item, rcv));

        double Credit()
        {
            var dbs = new DBSession(true);
            try { return CTreasuryMgr.Instance().GetCreditRemain(dbs, party.ID); }
            finally { dbs.Close(); }
        }
        var use = Param.GetParam("UseCreditDoc");
        Param.SetParam("UseCreditDoc", "1");
        try
        {
            var before = Credit();
            var credit = CTreasuryMgr.Instance().NewCreditDoc();
            credit.SubSb = party;
            credit.Amount = 250;
            credit.Save();
            Assert.Equal(before, Credit());
            CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CCreditDoc>(credit.ID));
            Assert.Equal(before + 250, Credit());
        }
        finally
        {
            Param.SetParam("UseCreditDoc", use);
        }
    }

    // A credit line of the bank's statement is related to a receipt through the bank account, and a debit line to a
    // payment, which leave the open items; a payment of the same amount is refused for the credit line.
    [Fact]
    public void Job018_5_RelateCreditLine()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var bankLedger = Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (rcv, line) = Job018_1Tests.NewReceipt(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, bankLedger), 700);
        line.SubSb = bank;
        rcv.Save();
        var (pay, payLine) = Job018_2Tests.NewPayment(party, Job018_2Tests.PaySubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.General, bankLedger), 700);
        payLine.SubSb = bank;
        pay.Save();

        var bill = DiffrenceBankBill.New(bank, today, today);
        var credit = new List<CBankTransactionItem> { new() { BankAccount = bank, ItemDate = today, Credit = 700 } };
        List<CRcvPayDoc> Only(int id) => bill.OpenRcvPayDocItems.Where(i => i.ID == id).ToList();
        Assert.Throws<CException>(() => bill.SetRelation(credit, Only(payLine.ID)));
        bill.SetRelation(credit, Only(line.ID));
        bill.SetRelation(new List<CBankTransactionItem> { new() { BankAccount = bank, ItemDate = today, Debit = 700 } }, Only(payLine.ID));
        Assert.Empty(bill.OpenRcvPayDocItems);
    }
}
