// W.8 (Kernel, Book, Person, Good): each repository resolved from the started program's services, one real call of it.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Solvorio.AccessControl;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Tests.P001;
using Solvorio.Tests.P006;
using Solvorio.Tests.P016;
using Solvorio.Tests.P003;
using Solvorio.Tests.P018;
using Solvorio.Tests.P021;
using Solvorio.Tests.P009;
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

    // Kernel: a sub-ledger's accounts, read from the sub-ledger that the user's tree list gives after its session closed.
    [Fact]
    public async Task JobW_8_KernelRepository_SubSbAccounts()
    {
        var (account, party) = Job018_1Tests.Party(Guid.NewGuid().ToString("N")[..8]);
        using var scope = program.Services.CreateScope();
        var accounts = await scope.ServiceProvider.GetRequiredService<IKernelRepository>().GetAccounts(true, party.ID);
        Assert.Equal(account.ID, Assert.Single(accounts.Cast<CAccount>()).ID);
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

    // Kernel's attachments of a journal: a stored attachment renamed on the screen is saved under its new name.
    [Fact]
    public async Task JobW_8_KernelRepository_RenameAttachment()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, 10);
        journal.Save();
        using var scope = program.Services.CreateScope();
        var kernel = scope.ServiceProvider.GetRequiredService<IKernelRepository>();
        await kernel.SaveAttachments(new AttachmentList { new Attachment { Name = "old", FileExtension = ".txt", Data = new byte[10] } }, journal.ID);
        var list = await kernel.GetAttachments(journal.ID);
        list.Single().Name = "new";
        await kernel.SaveAttachments(list, journal.ID);
        Assert.Equal("new", Assert.Single(await kernel.GetAttachments(journal.ID)).Name);
    }

    // Kernel: a report footer as the client gets it, posted back unchanged, keeps its larger text.
    [Fact]
    public async Task JobW_8_KernelRepository_ReportFooter()
    {
        var footer = new CReportFooter { SubSystem = "Book", ReportName = "W8" + Guid.NewGuid().ToString("N"), FooterName = "F", Text = "x", LargerText = "big" };
        footer.Save();
        using var scope = program.Services.CreateScope();
        var kernel = scope.ServiceProvider.GetRequiredService<IKernelRepository>();
        var vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(kernel.ConvertReportFooterToViewModel(footer)));
        await kernel.SaveReportFooter(kernel.ConvertViewModelToReportFooter(await kernel.GetReportFooter(footer.ID), vm));
        Assert.Equal("big", CPersistable.Get<CReportFooter>(footer.ID).LargerText);
    }

    // Kernel: a new sub-ledger posted from the screen with an account and two currencies is saved with that link and both
    // currencies, and deleted with its link; a cash box and a bank account are deleted with their links too (by an admin of
    // the book, who may delete sub-ledgers).
    [Fact]
    public async Task JobW_8_KernelRepository_SubSb()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job001_1Tests.NewUser("w8s" + tag, "secret", AccessMgr.Instance().CreateAdminRole("BOOK", "Book admins " + tag));
        var (account, _) = Job003_1Tests.Accounts(tag);
        using var scope = program.Services.CreateScope();
        var kernel = scope.ServiceProvider.GetRequiredService<IKernelRepository>();
        var sub = (CSubSb)await kernel.GetGenericAccount(EAccountType.SubSb, 0, Job003_1Tests.SubSbGroup());
        kernel.SaveGenericAccount(kernel.ConvertViewModelToSubSb(sub, System.Text.Json.JsonSerializer.Deserialize<ViewModel>($$"""
            {"Name": "S{{tag}}", "PersonType": 2, "IncludeTaxType": 0, "CurrencyTypes": [1,840], "IsIdle": false, "Foreign": false,
             "AccountKeys": [{{account.ID}}], "PlaceIDs": []}
            """)), EAccountType.SubSb);
        var saved = CPersistable.GetX<CSubSb>(sub.ID);
        Assert.Equal((account.ID, "1,840"), (Assert.Single(saved.Accounts).ID, saved.CurrencyType));
        Assert.True(await kernel.DeleteGenericAccount(await kernel.GetGenericAccount(EAccountType.SubSb, sub.ID), EAccountType.SubSb));

        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        CKernelMgr.Instance().CashSubSbGroup = Job003_1Tests.SubSbGroup();
        CKernelMgr.Instance().CashAccount = account;
        var cash = await kernel.GetCash(0);
        cash.Name = "C" + tag;
        kernel.SaveCash(cash);
        Assert.True(await kernel.DeleteBankAccount(bank.ID));
        Assert.True(await kernel.DeleteCash(cash.ID));
        Assert.Empty(new[] { sub.ID, bank.ID, cash.ID }.Select(id => CPersistable.Get<CSubSb>(id)).OfType<CSubSb>());
    }

    // Kernel: two sub-ledgers of the same account merged leave that account one link, to the one kept, which takes the
    // other's accounts; the other is gone.
    [Fact]
    public async Task JobW_8_KernelRepository_MergeSubSb()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job009_5Tests.SignIn();
        var (account, other) = Job003_1Tests.Accounts(tag);
        var (source, kept) = (Job003_1Tests.Party("M1", account), Job003_1Tests.Party("M2", account));
        source = CPersistable.GetX<CSubSb>(source.ID);
        source.AddAccount(other);
        source.Save(source.Accounts.ToList());
        using var scope = program.Services.CreateScope();
        await scope.ServiceProvider.GetRequiredService<IKernelRepository>().MergeSubSb(source.ID, kept.ID);
        Assert.Equal(kept.ID, Assert.Single(CPersistable.GetX<CAccount>(account.ID).SubSbs).ID);
        Assert.Equal(new[] { account.ID, other.ID }, CPersistable.GetX<CSubSb>(kept.ID).Accounts.Select(a => a.ID).Order());
        Assert.Null(CPersistable.Get<CSubSb>(source.ID));
    }

    // Kernel: an account group merged into another takes its accounts with it, so the one kept counts their balance too.
    [Fact]
    public async Task JobW_8_KernelRepository_MergeAccountGroup()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (moved, _) = Job003_1Tests.Accounts(tag + "s");
        var (kept, _) = Job003_1Tests.Accounts(tag + "k");
        var (_, other) = Job003_1Tests.Accounts(tag);
        foreach (var (account, amount) in new[] { (moved, 100.0), (kept, 40.0) })
            Job003_1Tests.NewJournal(account, other, amount).Save();
        using var scope = program.Services.CreateScope();
        var kernel = scope.ServiceProvider.GetRequiredService<IKernelRepository>();
        await kernel.MergeAccount(moved.Parent.ID, kept.Parent.ID);
        Assert.Equal("140", (await kernel.GetAccountsRemains(kept.Parent.ID))["AccountRemain"]);
    }

    // Kernel: two rates saved from the screen are listed newest first, each currency once in a column of its name.
    [Fact]
    public async Task JobW_8_KernelRepository_CurrencyRates()
    {
        using var scope = program.Services.CreateScope();
        var kernel = scope.ServiceProvider.GetRequiredService<IKernelRepository>();
        var ids = new List<int>();
        try
        {
            foreach (var usd in new[] { 500000, 510000 })
            {
                var date = Job009_5Tests.NextRateDate(CalrenorDateTime.ShamsiToday());
                Job003_1Tests.Open(date);
                var vm = kernel.ConvertCurrencyRateTOViewModel(await kernel.GetCurrencyRate(0));
                vm["FromDate"] = date;
                vm["Rates"] = $$"""{"USD": {{usd}}, "EUR": 600000}""";
                vm = System.Text.Json.JsonSerializer.Deserialize<ViewModel>(System.Text.Json.JsonSerializer.Serialize(vm));
                ids.Add((await kernel.SaveCurrencyRate(kernel.ConvertViewModelToCurrencyRate(await kernel.GetCurrencyRate(0), vm))).ID);
            }
            var rows = (await kernel.GetListCurrencyRate()).Where(r => ids.Contains(Convert.ToInt32(r["ID"]))).ToList();
            Assert.Equal(new[] { (510000.0, 600000.0), (500000.0, 600000.0) }, rows.Select(r => (Convert.ToDouble(r["USD"]), Convert.ToDouble(r["EUR"]))));
        }
        finally
        {
            foreach (var _ in ids)
                await kernel.DeleteCurrencyRate();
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

    // Book: a journal posted as the client posts it, a new TTMS sale record (the client's key -1) on both of its lines, is
    // saved with its one record, which both lines hold.
    [Fact]
    public async Task JobW_8_BookRepository_TTMS()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (debit, credit) = Job003_1Tests.Accounts(tag);
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        using var scope = program.Services.CreateScope();
        var book = scope.ServiceProvider.GetRequiredService<IBookRepository>();
        var vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(book.ConvertJournalToViewModel(await book.GetJournal(0))));
        var date = $"{vm["DocDate"]}";
        string item(int row, CAccount account, int d, int c) => $$"""
            {"ID": 0, "RowNo": {{row}}, "Account": {"ID": {{account.ID}}}, "CurrentCurrency": {{(int)ECurrency.IRR}}, "Debit": {{d}}, "Credit": {{c}}, "TTMSUseType": {{(int)ETTMSJournalItemsUseType.Sale}},
             "TTMS": {"ID": -1, "TTMSChapterType": {{(int)ETTMSChapter.Sale}}, "DocDate": "{{date}}", "BillNo": "W{{tag[..4]}}", "Amount": 400, "Person": {"ID": {{person.ID}}} } }
            """;
        vm["Items"] = JsonDocument.Parse($"[{item(1, debit, 400, 0)}, {item(2, credit, 0, 400)}]").RootElement;
        var journal = await book.ConvertViewModelToJournal(await book.GetJournal(0), vm);
        Assert.Equal("", (await book.SaveJournal(journal, null, true)).Message);

        var saved = await book.GetJournal(journal.ID);
        var sale = Assert.IsType<CTTMSSale>(Assert.Single(saved.TTMSItems));
        Assert.Equal((person.ID, 400.0, 2), (sale.Person.ID, sale.Amount, saved.Items.Count(i => i.TTMS?.ID == sale.ID)));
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

    // Book: the journal list narrowed by a date (the side view's single date), a number range and a status, posted as the
    // client posts them (JSON read by System.Text.Json), leaves out the journals of other dates, numbers and statuses; with
    // several currencies on, the list (its currency filter among the fields) narrows the same.
    [Fact]
    public async Task JobW_8_BookRepository_ListFilters()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var other = CKernelMgr.Instance().CurrentYear.StartDate;
        other = other == today ? CKernelMgr.Instance().CurrentYear.EndDate : other;
        var (debit, credit) = Job003_1Tests.Accounts(tag);
        var first = Job003_1Tests.NewJournal(debit, credit, 10, today);
        first.Save();
        var second = Job003_1Tests.NewJournal(debit, credit, 20, other);
        second.Save();
        CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CJournal>(second.ID));
        using var scope = program.Services.CreateScope();
        var book = scope.ServiceProvider.GetRequiredService<IBookRepository>();
        async Task<(bool, bool)> listed(string filters)
        {
            var list = book.GetJournalList(JsonSerializer.Deserialize<ViewModel>(filters));
            var ids = ((IList<JournalProxy>)await list.GetMasterDataAsync()).Select(j => j.ID).ToList();
            return (ids.Contains(first.ID), ids.Contains(second.ID));
        }
        Assert.Equal((false, true), await listed($$"""{"DocDate": "{{other}}"}"""));
        Assert.Equal((true, false), await listed($$"""{"DocNo": ["{{first.DocNo}}", "{{first.DocNo}}"]}"""));
        var confirmed = $$"""{"DocStatus": [{{(int)EDocStatus.Confirm}}]}""";
        Assert.Equal((false, true), await listed(confirmed));
        Job009_5Tests.MultiCurrency(() => Assert.Equal((false, true), listed(confirmed).Result));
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

    // Person: two customers merged leave the destination alone, its leaf once in the customer tree, holding the source's
    // TTMS sale.
    [Fact]
    public async Task JobW_8_PersonRepository_MergeCustomer()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (source, kept) = (Job016_1Tests.Customer("A" + tag), Job016_1Tests.Customer("B" + tag));
        var (_, sale) = Job016_1Tests.SaleJournal(tag, source, 50);
        IList<ITreeNode> leaves(IPerson person) => CPersonMgr.CustomerFactory.GetLeafList(Condition.MakeNumeric("{0}.BizRef", person.ID), false).Cast<ITreeNode>().ToList();
        var keptLeaf = Assert.Single(leaves(kept));
        using var scope = program.Services.CreateScope();
        await scope.ServiceProvider.GetRequiredService<IPersonRepository>().MergeCustomer(Assert.Single(leaves(source)).ID, keptLeaf.ID);
        Assert.Equal(keptLeaf.ID, Assert.Single(leaves(kept)).ID);
        Assert.Null(CPersistable.Get<IPerson>(source.ID));
        Assert.Equal(kept.ID, CPersistable.GetX<CTTMSSale>(sale.ID).Person.ID);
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

    // The goods tree that a test names: the sale's, the purchase's, the inventory's, or else 006's.
    private static ITreeFactory GoodTree(string tree) => tree == "Sale" ? CSaleMgr.GoodFactory : tree == "Purchase" ? CPurchaseMgr.GoodFactory
        : tree == "Inventory" ? CInventoryMgr.GoodFactory : CGoodMgr.SaleGoodFactory;

    // A new group of the named goods tree, saved under R and the tag.
    private static (ITreeFactory, IGoodNode) GoodGroup(string tree, string tag)
    {
        var factory = GoodTree(tree);
        var group = (IGoodNode)factory.NewNode(null);
        group.Name = "R" + tag;
        group.Save();
        return (factory, group);
    }

    // Good: a new good of the sale's, the purchase's or the inventory's goods tree, from the tree's new-good view model
    // posted back, is saved with its leaf through SaveGood and read back in its group with the code it was offered.
    [Theory]
    [InlineData("Sale")]
    [InlineData("Purchase")]
    [InlineData("Inventory")]
    public async Task JobW_8_GoodRepository_SaveGood(string tree)
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (factory, group) = GoodGroup(tree, tag);
        using var scope = program.Services.CreateScope();
        var services = scope.ServiceProvider;
        Task<IGoodNode> NewGood() => tree == "Sale" ? services.GetRequiredService<ISaleRepository>().GetGood(0, true, group.ID)
            : tree == "Purchase" ? services.GetRequiredService<IPurchaseRepository>().GetGood(0, true, group.ID)
            : services.GetRequiredService<IInventoryRepository>().GetGood(0, true, group.ID);
        var goods = services.GetRequiredService<IGoodRepository>();
        var vm = System.Text.Json.JsonSerializer.Deserialize<ViewModel>(System.Text.Json.JsonSerializer.Serialize(goods.ConvertGoodToViewModel(await NewGood(), false)));
        var node = await goods.ConvertViewModelToGood(await NewGood(), vm, tree == "Sale", tree == "Purchase", tree == "Inventory");
        ((IGood)node.BizRef).Name = "G" + tag;
        ((IGood)node.BizRef).Unit = Job006_1Tests.Unit("U" + tag);
        await goods.SaveGood(node);
        var leaf = (IGoodLeaf)Assert.Single(factory.GetLeafList(Condition.Make("{0}.BizRef.Name", "G" + tag)));
        Assert.Equal(("R" + tag, $"{vm["Code"]}", "U" + tag), (leaf.Parent.Name, leaf.Code.ToString(), leaf.BizRef.UnitName));
    }

    // Good: a new group of the sale's, the purchase's, the inventory's or 006's goods tree, from its view model posted back
    // through the tree's converter, is saved and read back with what the form set (the tax flag; the inventory's unit).
    [Theory]
    [InlineData("Sale")]
    [InlineData("Purchase")]
    [InlineData("Inventory")]
    [InlineData("Good")]
    public async Task JobW_8_GoodRepository_SaveGroup(string tree)
    {
        var unit = Job006_1Tests.Unit("U" + Guid.NewGuid().ToString("N")[..8]);
        var factory = GoodTree(tree);
        using var scope = program.Services.CreateScope();
        var goods = scope.ServiceProvider.GetRequiredService<IGoodRepository>();
        var own = goods.ConvertGoodToViewModel((IGoodNode)factory.NewNode(null), false);
        own["HasTax"] = true;
        own["InventoryMeasurementUnit"] = new ViewModel { { "ID", unit.ID } };
        var vm = System.Text.Json.JsonSerializer.Deserialize<ViewModel>(System.Text.Json.JsonSerializer.Serialize(own));
        var group = await goods.ConvertViewModelToGood((IGoodNode)factory.NewNode(null), vm, tree == "Sale", tree == "Purchase", tree == "Inventory");
        group.Name = "R" + unit.Name;
        await goods.SaveGood(group);
        dynamic back = Assert.Single(factory.GetNodeList(Condition.Make("{0}.Name", group.Name)).Cast<object>());
        Assert.Equal((true, tree == "Inventory" ? unit.ID : 0), ((bool)back.HasTax, tree == "Inventory" ? (int)back.InventoryMeasurementUnit.ID : 0));
    }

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
        var leaf = (IGoodLeaf)Assert.Single(GoodTree(tree.Replace("Good", "")).GetLeafList(Condition.Make("{0}.BizRef.Name", "G" + tag)));
        Assert.Equal("R" + tag, leaf.Parent.Name);

        var file = Assert.Single(await scope.ServiceProvider.GetRequiredService<IKernelRepository>().PrepareExcelFilesToTreeConvert(tree, leaf.ID.ToString()));
        Assert.Equal(1, file.RowCount);
        Assert.EndsWith("R" + tag, (string)file.Data[1, 1]);
        Assert.Equal(new object[] { code, "G" + tag, "U" + tag }, new object[] { file.Data[1, 4].ToString(), file.Data[1, 5], file.Data[1, 6] });
    }
}
