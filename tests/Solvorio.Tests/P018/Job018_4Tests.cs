// 018.4: printing cheques on the cheque printer and the treasury's printed documents.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Tests.P009;
using Solvorio.Treasury;
using Xunit;

namespace Solvorio.Tests.P018;

[Collection("Program")]
public class Job018_4Tests
{
    // A payment by a cheque of the bank account's book, whose layout is a 180 x 80 sheet, is printed on the
    // cheque printer of the settings, turned upright when the settings ask; the receipt of 018.1 prints its cash
    // line and its subject line.
    [Fact]
    public void Job018_4()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, cashAccount) = Job003_1Tests.Accounts(tag);
        var config = new CChqConfig { NameChqCfg = "Cfg" + tag, PageWidth = 180, PageHeight = 80 };
        config.Save();
        var deck = CPersistable.GetX<CBankAccount>(bank.ID).ChqDecks.Single();
        deck.ChqConfig = config;
        deck.Save();

        var (pay, line) = Job018_2Tests.NewPayment(party, Job018_2Tests.PaySubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.Chq, chqAccount), 300);
        var chq = (CPayChq)line;
        chq.ChqDeck = deck;
        chq.DueDate = pay.DocDate;
        chq.OfferDocNo();
        pay.Save();

        var mgr = CTreasuryMgr.Instance();
        var (printer, upright) = (mgr.ChqPrinter, mgr.ChqPrintHorizental);
        try
        {
            mgr.ChqPrinter = "";
            Assert.Contains("چاپگر", Assert.ThrowsAny<Exception>(() => mgr.PrintChq(CPersistable.GetX<CPayChq>(chq.ID))).Message);
            mgr.ChqPrinter = "Cheques " + tag;
            mgr.ChqPrintHorizental = true;
            var printed = mgr.PrintChq(CPersistable.GetX<CPayChq>(chq.ID));
            Assert.Equal("Cheques " + tag, printed.Report.PrinterSettings.PrinterName);
            Assert.Equal((80, 180), (printed.Report.Pages[0].PageWidth, printed.Report.Pages[0].PageHeight));
        }
        finally
        {
            mgr.ChqPrinter = printer;
            mgr.ChqPrintHorizental = upright;
        }

        var (rcv, _) = Job018_1Tests.NewReceipt(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cashAccount), 1000);
        rcv.Save();
        var report = mgr.PrintRcvPays(new List<CRcvPay> { CPersistable.GetX<CRcv>(rcv.ID) });
        var rows = ((System.Collections.ArrayList)report.DataSource).Cast<object>().Select(r => (double)r.GetType().GetProperty("Amount").GetValue(r)).ToList();
        Assert.Equal(new[] { 1000.0, 1000.0 }, rows);
    }

    // Treasury reports over the database: a received cheque due today is listed among the cheques due, the bank
    // turnover counts a bank collection of today; the daily cash report counts it received today and another cheque
    // transferred to the bank for collection as in collection; the subject lines' report grouped by subject groups sums them.
    [Fact]
    public void Job018_4_Reports()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, collecting) = Job003_1Tests.Accounts(tag);
        var mgr = CTreasuryMgr.Instance();
        var today = CalrenorDateTime.ShamsiToday();
        var sbj = Job018_1Tests.RcvSubject(tag, account);
        var chqMethod = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount);
        var (_, chq) = Job018_3Tests.Receipt<CChq>(party, sbj, chqMethod, 800);
        Assert.Contains(mgr.RptDueChqsGetList(ERcvPayType.Rcv, today), c => c.ID == chq.ID);

        var collect = mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Collected, CPersistable.GetX<CChq>(chq.ID), today);
        collect.SubSb = bank;
        collect.Save();
        Assert.DoesNotContain(mgr.RptDueChqsGetList(ERcvPayType.Rcv, today), c => c.ID == chq.ID);
        var turning = Assert.Single(mgr.RptBankTurning(Condition.MakeNumeric("s.ID", bank.ID), today, today, false));
        Assert.Equal(800.0, Convert.ToDouble(turning.GetValue("Debit")));

        var (_, chq2) = Job018_3Tests.Receipt<CChq>(party, sbj, chqMethod, 500);
        CKernelMgr.Instance().CollectingAccount = collecting;
        var transfer = mgr.RcvChqEventFactory(ERcvPayDocDueableStatus.Transferred, CPersistable.GetX<CChq>(chq2.ID), today);
        transfer.SubSb = bank;
        transfer.Save();
        var daily = Assert.Single(((System.Collections.ArrayList)mgr.RptDailyCash(today, 0, 0, Condition.MakeNumeric("ba.ID", bank.ID)).DataSource).Cast<object>());
        double Value(string name) => Convert.ToDouble(daily.GetType().GetProperty(name).GetValue(daily));
        Assert.Equal((800.0, 500.0, 1300.0), (Value("rcvToday"), Value("inFlowAccToday"), Value("sumRemain")));

        // The subject lines' report grouped by the top subject sums both receipts under the subject's group.
        var grouped = Assert.Single(((System.Collections.ArrayList)mgr.RptRcvPaySbjItem(ERcvPayType.Receive, "", today, today, 0, null, false, true, true, false,
            "", null, null, null, null, null, 0, 0, null, null, null, null, 0, 0, null, null, Condition.MakeNumeric("sbj.SubSb.ID", party.ID), null, null, null).DataSource).Cast<object>());
        Assert.Equal((1300.0, 2, "RG" + tag), ((double)grouped.GetType().GetProperty("Amount").GetValue(grouped),
            (int)grouped.GetType().GetProperty("Count").GetValue(grouped), (string)grouped.GetType().GetProperty("Sbj").GetValue(grouped)));
    }

    // The unbalanced receipts report lists a receipt whose cash line falls short of its subject line, with the subject
    // line as its credit and the cash line as its debit, and leaves out a balanced one.
    [Fact]
    public void Job018_4_NotBalanceRcvPay()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var (account, party) = Job018_1Tests.Party(tag);
        var (cashAccount, _) = Job003_1Tests.Accounts(tag);
        var sbj = Job018_1Tests.RcvSubject(tag, account);
        var method = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cashAccount);
        var (unbalanced, _) = Job018_1Tests.NewReceipt(party, sbj, method, 1000, 600);
        unbalanced.Save();
        var (balanced, _) = Job018_1Tests.NewReceipt(party, sbj, method, 1000);
        balanced.Save();

        var report = CTreasuryMgr.Instance().RptNotBalanceRcvPay(unbalanced.DocNo.ToString(), balanced.DocNo.ToString(), today, today, "CRcv");
        var rows = ((IEnumerable<ViewModel>)report.DataSource).ToList();
        var row = Assert.Single(rows, r => Convert.ToInt32(r["DocNo"]) == unbalanced.DocNo);
        Assert.Equal((600.0, 1000.0), (Convert.ToDouble(row["DebitAmount"]), Convert.ToDouble(row["CreditAmount"])));
        Assert.DoesNotContain(rows, r => Convert.ToInt32(r["DocNo"]) == balanced.DocNo);
    }

    // The subjects' turnover by day takes the receipts that the receipt lines' condition picks and the payments that
    // the payment lines' condition picks: 1000 received and 300 paid leave 700.
    [Fact]
    public void Job018_4_SbjTurnDurations()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var (account, party) = Job018_1Tests.Party(tag);
        var (cashAccount, _) = Job003_1Tests.Accounts(tag);
        var (rcv, _) = Job018_1Tests.NewReceipt(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cashAccount), 1000);
        rcv.Save();
        var (pay, _) = Job018_2Tests.NewPayment(party, Job018_2Tests.PaySubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.General, cashAccount), 300);
        pay.Save();

        var sbjCnd = Condition.MakeNumeric("{0}.SubSb.ID", party.ID);
        var report = CTreasuryMgr.Instance().RptRcvPaySbjTurnDurations("", today, today, "", false, false,
            "{0}.Amount = 1000", "{0}.Amount = 300", sbjCnd, sbjCnd, EDateDuration.Daily);
        Assert.Equal(700.0, Convert.ToDouble(((List<ViewModel>)report.DataSource).Last()["ColSum"]));
    }
}
