// W.8 (Kernel, Book, Person, Good): each repository resolved from the started program's services, one real call of it.
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Tests.P006;
using Solvorio.Tests.P016;
using Solvorio.Tests.P003;
using Solvorio.Tests.P021;
using Solvorio.Tree;
using Solvorio.WebData.Repositories;
using Xunit;

namespace Solvorio.Tests.PW;

public partial class JobW_8Tests
{
    // Kernel: the fiscal years, among them the one opened for today.
    [Fact]
    public async Task JobW_8_KernelRepository()
    {
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        using var scope = program.Services.CreateScope();
        var years = await scope.ServiceProvider.GetRequiredService<IKernelRepository>().GetFYears();
        Assert.Contains(years, y => y.ID == CFYear.Get(date).ID);
    }

    // Kernel's rates as the form sends them (currency name: rate) become the stored list of name and rate, which reads
    // back the same; a list already stored stays as it is.
    [Fact]
    public void JobW_8_KernelRepository_RatesJson()
    {
        using var scope = program.Services.CreateScope();
        var kernel = scope.ServiceProvider.GetRequiredService<IKernelRepository>();
        var stored = kernel.ConvertCurrencyRateToKeyValuePairJson("{\"USD\": 500000, \"EUR\": \"600000\"}");
        Assert.Equal(new[] { ("USD", 500000.0), ("EUR", 600000.0) },
            Newtonsoft.Json.JsonConvert.DeserializeObject<List<KeyValuePair<string, double>>>(stored).Select(r => (r.Key, r.Value)));
        Assert.Equal(stored, kernel.ConvertCurrencyRateToKeyValuePairJson(stored));
        Assert.Equal("", kernel.ConvertCurrencyRateToKeyValuePairJson(""));
    }

    // Kernel's attachments of a journal: with no AttachmentMaxSize set (as on a new database) a small file is kept, as
    // Attachment's 2 MB allows; over a limit that is set, in kilobytes, a file is dropped with a warning.
    [Fact]
    public async Task JobW_8_KernelRepository_SaveAttachments()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, 10);
        journal.Save();
        var stored = Param.GetParam("AttachmentMaxSize", false);
        try
        {
            Param.DelParam("AttachmentMaxSize");
            using var scope = program.Services.CreateScope();
            var kernel = scope.ServiceProvider.GetRequiredService<IKernelRepository>();
            var saved = await kernel.SaveAttachments(new AttachmentList { new Attachment { Name = "small", FileExtension = ".txt", Data = new byte[1000] } }, journal.ID);
            Assert.Equal("", saved.Message);
            Assert.Equal(1000, Assert.Single(await kernel.GetAttachments(journal.ID)).Data.Length);

            Param.SetParam("AttachmentMaxSize", "1024");
            var list = await kernel.GetAttachments(journal.ID);
            list.Add(new Attachment { Name = "big", FileExtension = ".txt", Data = new byte[1100 * 1024] });
            Assert.Contains("big", (await kernel.SaveAttachments(list, journal.ID)).Message);
            Assert.Equal("small", Assert.Single(await kernel.GetAttachments(journal.ID)).Name);
        }
        finally
        {
            if (stored.Empty()) Param.DelParam("AttachmentMaxSize"); else Param.SetParam("AttachmentMaxSize", stored);
        }
    }

    // Book: a saved journal read back and turned into the view model the client gets, its rows with it.
    [Fact]
    public async Task JobW_8_BookRepository()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, 120);
        journal.Save();
        using var scope = program.Services.CreateScope();
        var book = scope.ServiceProvider.GetRequiredService<IBookRepository>();
        var vm = book.ConvertJournalToViewModel(await book.GetJournal(journal.ID));
        Assert.Equal(journal.ID, vm["ID"]);
        Assert.Equal(new[] { 120.0, 0.0 }, ((ViewModel[])vm["Items"]).OrderBy(i => i["RowNo"]).Select(i => Convert.ToDouble(i["Debit"])));
    }

    // Book: the ledger documents' list screen lists a saved journal's document.
    [Fact]
    public async Task JobW_8_BookRepository_GenLdDocs()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, 75);
        journal.Save();
        using var scope = program.Services.CreateScope();
        var docs = (IEnumerable<GenericDocProxy>)await scope.ServiceProvider.GetRequiredService<IBookRepository>().ViewGenldsDocs().GetMasterDataAsync();
        Assert.Equal((journal.DocNo, typeof(CJournal).FullName), docs.Where(d => d.ID == journal.GenericDoc.ID).Select(d => (d.DocNo, d.ClassName)).Single());
    }

    // Book: the export side view, given a date range and the journal's type as the client sends them, previews the
    // confirmed journal of those dates with its totals (009.12 through the web), its TTMS sale's person with the person's
    // tree leaf.
    [Fact]
    public async Task JobW_8_BookRepository_ExportData()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (journal, _) = Job016_1Tests.SaleJournal(tag, Job016_1Tests.Customer(tag), 330);
        CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CJournal>(journal.ID));
        using var scope = program.Services.CreateScope();
        var fields = scope.ServiceProvider.GetRequiredService<IBookRepository>().GetExportDataList(new ViewModel
        {
            { "DocDate", new object[] { journal.DocDate, journal.DocDate } }, { "DocType", new object[] { journal.DocType } }
        });
        var rows = (List<ViewModel>)((ViewModel)await fields.GetMasterDataAsync())["Result"];
        var row = Assert.Single(rows, r => (int)r["ID"] == journal.ID);
        Assert.Equal((330.0, 330.0), ((double)row["DebitAmount"], (double)row["CreditAmount"]));
    }

    // Person: a customer saved through the person tree, got by its node's ID.
    [Fact]
    public async Task JobW_8_PersonRepository()
    {
        var name = "W8P" + Guid.NewGuid().ToString("N")[..8];
        CPersonMgr.Instance();
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, name);
        leaf.Save();
        using var scope = program.Services.CreateScope();
        var customer = await scope.ServiceProvider.GetRequiredService<IPersonRepository>().GetCustomer(leaf.ID);
        Assert.Equal(name, ((IPerson)customer.BizRef).FName);
    }

    // Good: the units whose names start with the text typed.
    [Fact]
    public async Task JobW_8_GoodRepository()
    {
        var name = "W8U" + Guid.NewGuid().ToString("N")[..8];
        new CGoodUnit { Name = name }.Save();
        using var scope = program.Services.CreateScope();
        var units = await scope.ServiceProvider.GetRequiredService<IGoodRepository>().GetGoodUnits(Name: name[..7]);
        Assert.Equal(name, Assert.Single(units, u => $"{u["Name"]}".StartsWith(name[..7]))["Name"]);
    }

    // Good: a sale price list made the default through the repository is the default.
    [Fact]
    public Task JobW_8_GoodRepository_DefaultSalePrice() => Job006_3Tests.WithUser(async messages =>
    {
        var list = Job006_3Tests.NewList("W8L" + Guid.NewGuid().ToString("N")[..8]);
        var oldDefault = CGoodMgr.Instance().DefaultSalePriceID;
        try
        {
            using var scope = program.Services.CreateScope();
            Assert.True(await scope.ServiceProvider.GetRequiredService<IGoodRepository>().SetDefaultSalePrice(list.ID));
            Assert.True(list.IsDefault);
        }
        finally
        {
            CGoodMgr.Instance().DefaultSalePriceID = oldDefault;
        }
    });

    // Good: a sheet's row imported into the sale's, the purchase's or the inventory's goods tree makes its group and its
    // good in that tree, and the kernel's tree export gives the good back with its path, code, name and unit.
    [Theory]
    [InlineData("SaleGood")]
    [InlineData("PurchaseGood")]
    [InlineData("InventoryGood")]
    public async Task JobW_8_GoodRepository_Excel(string tree)
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var code = Random.Shared.Next(100000, 999999).ToString();
        var row = new ViewModel();
        foreach (var (column, value) in new[] { "", $"{code} R{tag}", "", "", code, "G" + tag, "U" + tag, "", "", "", "", "" }.Select((v, i) => (i, v)))
            row.Add("C" + column, value);
        using var scope = program.Services.CreateScope();
        var result = System.Text.Json.JsonSerializer.SerializeToElement(
            await scope.ServiceProvider.GetRequiredService<IGoodRepository>().SaveGoodFromExcel(new List<ViewModel> { row }, tree));
        Assert.Equal(1, result.GetProperty("SavedCount").GetInt32());
        ITreeFactory factory = tree == "SaleGood" ? CSaleMgr.GoodFactory : tree == "PurchaseGood" ? CPurchaseMgr.GoodFactory : CInventoryMgr.GoodFactory;
        var leaf = (IGoodLeaf)Assert.Single(factory.GetLeafList(Condition.Make("{0}.BizRef.Name", "G" + tag)));
        Assert.Equal("R" + tag, leaf.Parent.Name);

        var file = Assert.Single(await scope.ServiceProvider.GetRequiredService<IKernelRepository>().PrepareExcelFilesToTreeConvert(tree, leaf.ID.ToString()));
        Assert.Equal(1, file.RowCount);
        Assert.EndsWith("R" + tag, (string)file.Data[1, 1]);
        Assert.Equal(new object[] { code, "G" + tag, "U" + tag }, new object[] { file.Data[1, 4].ToString(), file.Data[1, 5], file.Data[1, 6] });
    }
}
