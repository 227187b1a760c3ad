// W.3: the table-change push. A new account reaches the hub's clients as ChangedAccountsNotify with its ID and the
// change; a changed Param row clears that setting's cached value, so the next read has the row's new value.
using MySqlConnector;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using TableDependency.SqlClient.Base.Enums;
using Microsoft.AspNetCore.SignalR.Client;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public class JobW_3Tests(WebProgramFixture program)
{
    [Fact]
    public async Task JobW_3()
    {
        var notices = new List<(int ID, ChangeType Change)>();
        await using var hub = program.Hub(program.SignIn().Token);
        hub.On<int, ChangeType>("ChangedAccountsNotify", (id, change) =>
        {
            lock (notices)
                notices.Add((id, change));
        });
        await hub.StartAsync();

        var account = Job003_1Tests.Ledger("W3");
        for (var i = 0; i < 100 && !notices.Contains((account.ID, ChangeType.Insert)); i++)
            await Task.Delay(100);
        Assert.Contains((account.ID, ChangeType.Insert), notices);

        var key = "W3" + Guid.NewGuid().ToString("N")[..8];
        Param.SetParam(key, "1");
        Assert.Equal("1", Param.GetParam(key));
        // Another program changes the row (not through Param, whose own writes clear its cache).
        using (var cn = new MySqlConnection(HBFactory.Instance().ConnectionString()))
        {
            cn.Open();
            using var update = new MySqlCommand("update Param set PValue = '2' where PKey = @key", cn);
            update.Parameters.AddWithValue("@key", key);
            update.ExecuteNonQuery();
        }
        for (var i = 0; i < 100 && Param.GetParam(key) != "2"; i++)
            await Task.Delay(100);
        Assert.Equal("2", Param.GetParam(key));
    }
}
