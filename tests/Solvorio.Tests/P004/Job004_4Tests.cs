// 004.4: the activity and error log in the attachments database. Their writers (Log.AddLog, ErrorLog.AddLog) run the given
// T-SQL with three-part names that MariaDB refuses, so the rows here are written with parameters, numbered by the
// database's NewObjectID as the writers number theirs, and read through the program's readers.
using MySqlConnector;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_4Tests
{
    const string User = "job004_4";

    static long Insert(string table, string columns, params object[] values)
    {
        using var cnn = new MySqlConnection(HBFactory.Instance().ConnectionString(AttDatabase.Database));
        cnn.Open();
        var id = Convert.ToInt64(new MySqlCommand("Select NewObjectID('Log')", cnn).ExecuteScalar());
        var names = columns.Split(',');
        var cmd = new MySqlCommand($"Insert Into {table} (ID, {columns}) Values (@ID, {string.Join(", ", names.Select((_, i) => "@p" + i))})", cnn);
        cmd.Parameters.AddWithValue("@ID", id);
        for (int i = 0; i < values.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        cmd.ExecuteNonQuery();
        return id;
    }

    static void DeleteRows()
    {
        using var cnn = new MySqlConnection(HBFactory.Instance().ConnectionString(AttDatabase.Database));
        cnn.Open();
        foreach (var table in new[] { "Log", "ErrorLog" })
        {
            var cmd = new MySqlCommand($"Delete From {table} Where UserID = @user", cnn);
            cmd.Parameters.AddWithValue("@user", User);
            cmd.ExecuteNonQuery();
        }
    }

    const string LogColumns = "System,UserID,UserName,Time,Description,Action,DocTitle,DocDate,DocNo,CustomAction,LogState";

    // The list filters by system, user, action, document title, date and number, newest first; Get also reads the saved
    // state of the changed fields.
    [Fact]
    public async Task Job004_4()
    {
        DeleteRows();
        try
        {
            var state = Serializer.Serialize(new[] { new TextValues("مبلغ", new object[] { 1500, 2000 }) });
            var created = Insert("Log", LogColumns, "JOB004_4", User, "آزمون", new DateTime(2024, 1, 1, 10, 0, 0), "ايجاد", (int)ELogAction.Create, "سند آزمون", "1403/01/10", 5, null, null);
            var updated = Insert("Log", LogColumns, "JOB004_4", User, "آزمون", new DateTime(2024, 1, 2, 10, 0, 0), "ويرايش", (int)ELogAction.Update, "سند آزمون", "1403/05/10", 9, null, state);
            Insert("Log", LogColumns, "JOB004_4", User, "آزمون", new DateTime(2024, 1, 3, 10, 0, 0), null, (int)ELogAction.Other, "فاكتور آزمون", "1403/07/01", 20, "چاپ", null);

            var all = await Log.GetListAsync("JOB004_4", User, -1, null, null, null, null, null, 0, 0);
            Assert.Equal(new[] { "چاپ", "ويرايش", "ايجاد" }, all.Select(x => x.ActionTitle));
            var docs = await Log.GetListAsync("JOB004_4", User, -1, null, null, "سند آزمون", "1403/01/01", "1403/06/31", 5, 9);
            Assert.Equal(new[] { updated, created }, docs.Select(x => (long)x.ID));
            Assert.Equal(created, Assert.Single(await Log.GetListAsync("JOB004_4", User, (int)ELogAction.Create, null, null, null, null, null, 0, 0)).ID);

            var log = Log.Get((int)updated);
            Assert.Equal("1403/05/10", log.DocDate);
            Assert.Equal(new object[] { 1500, 2000 }, Assert.Single(log.GetLogState()).Values);
            Assert.Contains(Log.GetUserTitles(), t => t.Text == User + " [آزمون]" && (string)t.Value == User);
            Assert.Contains("فاكتور آزمون", Log.GetDocTitles());
        }
        finally
        {
            DeleteRows();
        }
    }

    // Errors are listed for a user, newest first, and read back by ID.
    [Fact]
    public void Job004_4_ErrorLog()
    {
        DeleteRows();
        try
        {
            Insert("ErrorLog", "UserID,UserName,Time,Description", User, "آزمون", new DateTime(2024, 1, 1), "first");
            var last = Insert("ErrorLog", "UserID,UserName,Time,Description", User, "آزمون", new DateTime(2024, 1, 2), "second");
            Assert.Equal(new[] { "second", "first" }, ErrorLog.GetList(User, null, null).Select(x => x.Description));
            var error = ErrorLog.Get((int)last);
            Assert.Equal((User, "خطا"), (error.UserID, error.ActionTitle));
        }
        finally
        {
            DeleteRows();
        }
    }
}
