// 003.5: books and trial balances, the control reports, the electronic business book and the charts of an account.
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P003;

[Collection("Program")]
public class Job003_5Tests
{
    static (CAccount debit, CAccount credit, CJournal journal) Posted(double amount)
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, amount);
        journal.Save();
        return (debit, credit, CPersistable.GetX<CJournal>(journal.ID));
    }

    // The trial balance of ledgers and accounts: the ledger row heads its two accounts and nets to zero; without the
    // ledger level the accounts' rows make the totals; the account book lists the voucher's line with its running remain.
    [Fact]
    public void Job003_5()
    {
        var (debit, credit, journal) = Posted(1500);
        var today = journal.DocDate;
        var accounts = Condition.MakeInNumeric("g.AccountID", debit.ID, credit.ID);
        var level = (int)(EAccountLevel.Ledger | EAccountLevel.Account);
        var data = CBookMgr.Instance().RptBilanData(0, 0, null, today, today, false, EBilanSize.FourColumn, level, accounts, 0, null, null, true, false);
        var rows = ((IEnumerable<CBilanItem>)data["DataSource"]).ToList();
        Assert.Equal(3, rows.Count);
        Assert.True(rows[0].Taged);
        Assert.Equal((1500, 1500, 0.0, 0.0), (rows[0].CurDebit, rows[0].CurCredit, rows[0].CurRemainDebit, rows[0].CurRemainCredit));
        Assert.Contains(rows, r => r.AccountCode == debit.Code && r.CurDebit == 1500 && r.CurRemainDebit == 1500);
        Assert.Contains(rows, r => r.AccountCode == credit.Code && r.CurCredit == 1500 && r.CurRemainCredit == 1500);
        var report = CBookMgr.Instance().RptBilan("T", "", "", 0, 0, null, today, today, false, EBilanSize.FourColumn, level, accounts, 0, null, null, true, false, data);
        Assert.Same(data["DataSource"], report.DataSource);
        var accountsOnly = CBookMgr.Instance().RptBilanData(0, 0, null, today, today, false, EBilanSize.FourColumn, (int)EAccountLevel.Account, accounts, 0, null, null, true, false);
        Assert.Equal((1500.0, 1500.0), ((double)accountsOnly["SumCurDebit"], (double)accountsOnly["SumCurCredit"]));

        var book = CBookMgr.Instance().GetRptAccountBookData(EAccountLevel.SubSubsidiary, 0, 0, today, today, 0, "{0}.ID = " + debit.ID, true, null, null);
        var line = Assert.Single(book);
        Assert.Equal((journal.DocNo, 1500.0, 1500.0), (line.DocNo, line.Debit, line.Remain));
    }

    // The ledger turn of a date range, asked without the optional document-kind filter, lists the voucher's ledger.
    [Fact]
    public void Job003_5_LedgerTurn()
    {
        var (debit, _, journal) = Posted(35);
        var report = CBookMgr.Instance().GetReportMonthLedgerTurn(false, 0, "", journal.DocDate, journal.DocDate, 0, "g.AccountID = " + debit.ID);
        var row = Assert.Single((IEnumerable<CBilanItem>)report.DataSource);
        Assert.Equal((CPersistable.GetX<CAccount>(debit.ID).Parent.Code, 35.0), (row.AccountCode, row.CurDebit));
    }

    // Trial balance by sub-ledgers: with a SubSb level the posted account heads the rows of its sub-ledgers.
    [Fact]
    public void Job003_5_SubSbLevel()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (account, other) = Job003_1Tests.Accounts(tag);
        account.HasSubSb = true;
        account.Save();
        var party = Job003_1Tests.Party("P", account);
        var journal = Job003_1Tests.NewJournal(account, other, 70);
        journal.Items.First(i => i.Account.ID == account.ID).SubSb = party;
        journal.Save();
        var level = (int)(EAccountLevel.Account | EAccountLevel.SubSb);
        var data = CBookMgr.Instance().RptBilan2Data(0, 0, null, journal.DocDate, journal.DocDate, false, EBilanSize.Medium, level, "g.AccountID = " + account.ID, 0, null, null, false, false, false);
        var rows = ((IEnumerable<CBilanItem>)data["DataSource"]).ToList();
        Assert.Equal(2, rows.Count);
        Assert.Equal((account.Code, true), (rows[0].AccountCode, rows[0].Taged));
        Assert.Equal((party.Code, 70.0), (rows[1].AccountCode, rows[1].CurDebit));
    }

    // An unbalanced voucher is listed by the control report, and a voucher dated before the one numbered before it
    // is listed by the sequence report.
    [Fact]
    public void Job003_5_Control()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, 90);
        journal.Items.First(i => i.Credit > 0).Credit = 80;
        journal.Save();
        var notBalanced = CBookMgr.Instance().RptCtrlJournalNotBalancedData(journal.DocNo, journal.DocNo, null, null).Cast<ViewModel>();
        Assert.Contains(notBalanced, r => Convert.ToInt32(r["DocNo"]) == journal.DocNo && Convert.ToDouble(r["DebitSum"]) == 90 && Convert.ToDouble(r["CreditSum"]) == 80);

        var earlier = Job003_1Tests.NewJournal(debit, credit, 5, CalrenorDateTime.AddDay(journal.DocDate, -1));
        earlier.Save();
        var sequence = CBookMgr.Instance().RptCtrlJournalSequenceData(journal.DocNo, earlier.DocNo, null, null).Cast<CCtrlSequenceItem>();
        Assert.Equal(earlier.DocNo, Assert.Single(sequence).JournalNo);
    }

    // The electronic business book sums a day's lines per account, one side a row, numbered per day.
    [Fact]
    public void Job003_5_ElectronicBook()
    {
        var (debit, credit, journal) = Posted(300);
        var ledger = CPersistable.GetX<CAccount>(debit.ID).Parent;
        var lines = journal.GenLdItems.Concat(journal.GenLdItems).Select(l => new RptElecBusinessProxy
        {
            DocDate = journal.DocDate, GenLdNo = 7, LedgerCode = ledger.Code, LedgerName = ledger.Name, AccountCode = l.Account.Code,
            AccountName = l.Account.Name, Dsc = "E", Debit = l.Debit, Credit = l.Credit
        }).ToArray();
        var table = CBookMgr.Instance().GetRptElectronicBusinessBook(xAggregateType: ERptElcBookAggreateType.Daily, xData: lines);
        Assert.Equal(3, table.GetLength(0));
        Assert.Equal((1, debit.Code, 600.0), ((int)table[1, 0], (long)table[1, 4], (double)table[1, 7]));
        Assert.Equal((credit.Code, 600.0), ((long)table[2, 4], (double)table[2, 8]));
    }

    // The chart of an account's debit turnover by month of the period.
    [Fact]
    public void Job003_5_Chart()
    {
        var (debit, _, journal) = Posted(400);
        var start = journal.DocDate.Substring(0, 8) + "01";
        var chart = CBookChart.GetAccountDurationsChartReport(new ViewModel
        {
            ["report"] = new ViewModel
            {
                ["type"] = "Debit", ["title"] = "C", ["conditionTitle"] = "", ["ISDashBoard"] = "false", ["DashBoardItemCount"] = 0,
                ["condition"] = "{0}.Account.ID = " + debit.ID, ["fromDate"] = start, ["toDate"] = journal.DocDate, ["duration"] = EDateDuration.Monthly
            }
        });
        var item = Assert.Single(Assert.Single(chart.ChartDataList).Items);
        Assert.Equal(400, item.Values[0]);
    }
}
