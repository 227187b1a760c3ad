// 004.4: the activity and error log in the attachments database, written by Log.AddLog and ErrorLog.AddLog (their T-SQL
// runs through stubs/SqlServer) and read back through the program's readers, filtered by the day they were written.
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_4Tests
{
    static readonly string Today = CalrenorDateTime.ShamsiToday();
    static readonly string Yesterday = CalrenorDateTime.AddDay(Today, -1);

    // The list filters by system, day, action, document title, date and number; Get also reads the saved state of the
    // changed fields.
    [Fact]
    public async Task Job004_4()
    {
        var system = "J44" + Guid.NewGuid().ToString("N")[..8].ToUpper();
        try
        {
            var state = new[] { new TextValues("مبلغ", new object[] { 1500, 2000 }) };
            Log.AddLog(system, "سند آزمون", "1403/01/10", 5, "ايجاد", ELogAction.Create, null);
            Log.AddLog(system, "سند آزمون", "1403/05/10", 9, "ويرايش", ELogAction.Update, 7, state);
            Log.AddLog(system, "فاكتور آزمون", "1403/07/01", 20, null, "چاپ", null);

            var all = (await Log.GetListAsync(system, null, -1, Today, Today, null, null, null, 0, 0)).OrderBy(x => x.ID).ToList();
            Assert.Equal(new[] { "ايجاد", "ويرايش", "چاپ" }, all.Select(x => x.ActionTitle));
            Assert.Empty(await Log.GetListAsync(system, null, -1, Yesterday, Yesterday, null, null, null, 0, 0));
            var docs = await Log.GetListAsync(system, null, -1, null, null, "سند آزمون", "1403/01/01", "1403/06/31", 5, 9);
            Assert.Equal(new[] { all[0].ID, all[1].ID }, docs.Select(x => x.ID).OrderBy(x => x));
            Assert.Equal(all[0].ID, Assert.Single(await Log.GetListAsync(system, null, (int)ELogAction.Create, null, null, null, null, null, 0, 0)).ID);

            var log = Log.Get(all[1].ID);
            Assert.Equal(("1403/05/10", 7), (log.DocDate, log.ObjectID));
            Assert.Equal(new object[] { 1500, 2000 }, Assert.Single(log.GetLogState()).Values);
            Assert.Contains(Log.GetUserTitles(), t => (string)t.Value == log.UserID);
            Assert.Contains("فاكتور آزمون", Log.GetDocTitles());
        }
        finally
        {
            DBOpr.DoNonQuerySQL(AttDatabase.Database, "Delete From Log Where System = '" + system + "'");
        }
    }

    // An error is listed on the day it was written, not on another, and read back by ID.
    [Fact]
    public void Job004_4_ErrorLog()
    {
        var description = "Job004_4 " + Guid.NewGuid().ToString("N");
        try
        {
            ErrorLog.AddLog(description);
            var error = Assert.Single(ErrorLog.GetList(null, Today, Today), e => e.Description == description);
            Assert.DoesNotContain(ErrorLog.GetList(null, Yesterday, Yesterday), e => e.Description == description);
            Assert.Equal((description, "خطا"), (ErrorLog.Get(error.ID).Description, ErrorLog.Get(error.ID).ActionTitle));
        }
        finally
        {
            DBOpr.DoNonQuerySQL(AttDatabase.Database, "Delete From ErrorLog Where Description = '" + description + "'");
        }
    }
}
