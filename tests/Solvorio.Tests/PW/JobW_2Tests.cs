// W.2: a SignalR client connects to the program's hub with a token and is told of a saved document: the GenericDoc
// subscription sends ChangedDocsNotify with the document's type, ID, reference and class.
using Solvorio.Tests.P003;
using Microsoft.AspNetCore.SignalR.Client;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public class JobW_2Tests(WebProgramFixture program)
{
    [Fact]
    public async Task JobW_2()
    {
        var notices = new List<(string DocType, int ID, int RefDocID, string ClassName)>();
        await using var hub = program.Hub(program.SignIn().Token);
        hub.On<string, int, int, string>("ChangedDocsNotify", (type, id, refDocID, className) =>
        {
            lock (notices)
                notices.Add((type, id, refDocID, className));
        });
        await hub.StartAsync();

        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, 700);
        journal.Save();
        for (var i = 0; i < 100 && !notices.Exists(n => n.ID == journal.ID); i++)
            await Task.Delay(100);
        var notice = notices.Find(n => n.ID == journal.ID);
        Assert.Equal(journal.DocType, notice.DocType);
        Assert.Equal(journal.GetType().FullName, notice.ClassName);
    }
}
