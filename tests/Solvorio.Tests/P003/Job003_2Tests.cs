// 003.2: journal vouchers imported from spreadsheet rows: the rows are normalized (Persian digits, dashed dates), rows
// of one date and number make one voucher, and a row whose code matches nothing stores none of them.
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.P003;

[Collection("Program")]
public class Job003_2Tests
{
    static string Persian(string s) => string.Concat(s.Select(c => char.IsDigit(c) ? (char)('۰' + (c - '0')) : c));

    static List<JournalExcelITemDto> Rows(CAccount debit, CAccount credit, string date)
    {
        var rows = new List<JournalExcelITemDto>();
        foreach (var no in new[] { "1", "2" })
        {
            rows.Add(new JournalExcelITemDto { DocDate = Persian(date.Replace("/", "-")), DocNo = Persian(no), AccountCode = debit.Code, Debit = 100 * int.Parse(no), ItemDescription = "row", Comment = "Excel " + no });
            rows.Add(new JournalExcelITemDto { DocDate = Persian(date.Replace("/", "-")), DocNo = Persian(no), AccountCode = credit.Code, Credit = 100 * int.Parse(no) });
        }
        return rows;
    }

    static List<CJournal> Import(List<JournalExcelITemDto> rows, out List<string> errors, List<string> alerts)
    {
        EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            JournalExcelHandler.PrepareItems(rows);
            return JournalExcelHandler.SaveJournals(false, rows, null, null, null, null, null, out errors);
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }
    }

    [Fact]
    public void Job003_2()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        var alerts = new List<string>();
        var docs = Import(Rows(debit, credit, date), out var errors, alerts);

        Assert.Empty(errors);
        Assert.Equal(2, docs.Count);
        Assert.Single(alerts);
        for (int i = 0; i < 2; i++)
        {
            var saved = CPersistable.GetX<CJournal>(docs[i].ID);
            Assert.Equal(date, saved.DocDate);
            Assert.Equal("Excel " + (i + 1), saved.Comments);
            Assert.Equal(100 * (i + 1), saved.Amount);
            Assert.Contains(saved.GenLdItems, l => l.Account.ID == debit.ID && l.Debit == 100 * (i + 1));
        }
    }

    // A code that matches no account is reported and the whole import is rolled back.
    [Fact]
    public void Job003_2_UnknownCode()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        var rows = Rows(debit, credit, date);
        rows[3].AccountCode = long.MaxValue / 2;
        var docs = Import(rows, out var errors, new List<string>());

        Assert.Contains(errors, e => e.Contains((long.MaxValue / 2).ToString()));
        Assert.Contains(docs, d => d.ID != 0);
        Assert.All(docs, d => Assert.False(CPersistable.Exist<CJournal>(Condition.MakeNumeric("{0}.ID", d.ID))));
    }
}
