// W.7: a journal voucher posted as a client posts it (a view model of JSON) is turned into a document by the converter
// that the program registered at its start: KernelRepository.ConvertVmToFinDoc makes a new journal of the type and
// CKernelMgr.ConvertVmToEntity hands it to BookRepository.ConvertViewModelToJournal; the document saves as posted.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Solvorio.AccessControl;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.WebData.Repositories;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public class JobW_7Tests(WebProgramFixture program)
{
    [Fact]
    public async Task JobW_7()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        string item(int row, CAccount account, int d, int c) =>
            $$"""{"ID": 0, "RowNo": {{row}}, "Account": {"ID": {{account.ID}}}, "CurrentCurrency": {{(int)ECurrency.IRR}}, "Dsc": "W.7 {{row}}", "Debit": {{d}}, "Credit": {{c}}}""";
        var vm = JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocNo": "", "DocDate": "{{date}}", "ObjVer": 0, "Comments": "W.7", "CurrentCurrency": {{(int)ECurrency.IRR}},
             "DocKind": {{(int)EDocKind.One}}, "JournalType": {{(int)EJournalType.Regular}},
             "Items": [{{item(1, debit, 300, 0)}}, {{item(2, credit, 0, 300)}}]}
            """);

        using var scope = program.Services.CreateScope();
        var doc = await scope.ServiceProvider.GetRequiredService<IKernelRepository>()
            .ConvertVmToFinDoc(typeof(CJournal), vm, 0, new CJournal().DocType);
        var journal = Assert.IsType<CJournal>(doc);
        Assert.Equal("W.7", journal.Comments);
        Assert.Equal(EDocStatus.Draft, journal.DocStatus);
        journal.Save();

        var saved = CPersistable.GetX<CJournal>(journal.ID);
        Assert.Equal(new[] { (debit.ID, 300.0, 0.0), (credit.ID, 0.0, 300.0) },
            saved.Items.OrderBy(i => i.RowNo).Select(i => (i.Account.ID, i.Debit, i.Credit)));
    }
}
