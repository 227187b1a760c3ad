// W.8 (Inventory, Sale, Purchase): each repository resolved from the started program's services, one real call of it.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Tests.P002;
using Solvorio.Tests.P001;
using Solvorio.Tests.P006;
using Solvorio.Tests.P008;
using Solvorio.Tests.P012;
using Solvorio.Tests.P017;
using Solvorio.Tests.P021;
using Solvorio.Tests.P014;
using Solvorio.Tree;
using Solvorio.WebData.Repositories;
using Xunit;

namespace Solvorio.Tests.PW;

public partial class JobW_8Tests
{
    // Inventory: a receipt posted as the client posts it (the converter the program registers for receipts) becomes
    // a document with its line, and saves.
    [Fact]
    public async Task JobW_8_InventoryRepository()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var kind = Job008_1Tests.Kind(EInvDocType.GoodIn, tag);
        var good = Job008_1Tests.Good(stock, tag);
        var vm = JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocDate": "{{CalrenorDateTime.ShamsiToday()}}", "QtyComments": "W.8", "ObjVer": 0, "Stock": {"ID": {{stock.ID}}},
             "InvDocKind": {"ID": {{kind.ID}}},
             "Items": [{"ID": 0, "RowNo": 1, "Good": {"ID": {{good.ID}}, "Code": {{good.Code}}}, "Dsc": "W.8", "UnitID": {{good.Unit.ID}},
                        "Packing": null, "PackCount": 5, "InputQty": 5, "Batch": {}, "SubSb": null}]}
            """);
        using var scope = program.Services.CreateScope();
        var doc = await scope.ServiceProvider.GetRequiredService<IInventoryRepository>()
            .ConvertViewModelToInvDoc(CInvDoc.New(EInvDocType.GoodIn, stock), vm, EInvDocType.GoodIn);
        doc.Save();
        var saved = CPersistable.GetX<CInvDoc>(doc.ID);
        Assert.Equal(("W.8", kind.ID), (saved.Comments, saved.InvDocKind.ID));
        Assert.Equal((good.ID, 5.0), saved.Items.Select(i => (i.Good.ID, i.Qty)).Single());
    }

    // Inventory: a reference chosen for a new receipt makes it the receipt's reference and fills the receipt with its lines.
    [Fact]
    public async Task JobW_8_InventoryRepository_SetRefDoc()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        var reference = Job008_1Tests.Doc(EInvDocType.GoodIn, stock, Job008_1Tests.Kind(EInvDocType.GoodIn, tag), good, 4);
        using var scope = program.Services.CreateScope();
        var doc = await scope.ServiceProvider.GetRequiredService<IInventoryRepository>().SetInvDocRefDoc(CInvDoc.New(EInvDocType.GoodIn, stock), reference.ID);
        Assert.Equal((reference.ID, good.ID, 4.0), (doc.RefDoc?.ID, doc.Items.Single().Good.ID, doc.Items.Single().Qty));
    }

    // Inventory: a bill of materials of a good (with batches on, of its batch) and a part, as the client posts it back
    // (with batches off, its batches empty), is saved through the repository, read back, and saved again edited.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void JobW_8_InventoryRepository_Bom(bool batches)
    {
        void test()
        {
            var tag = Guid.NewGuid().ToString("N")[..8];
            var unit = Job006_1Tests.Unit("U" + tag);
            var product = Job006_1Tests.NewGood("P" + tag, unit, g =>
            {
                g.HasBatch = batches;
                if (batches)
                    g.AddBatch(CBatch.New(g, true));
            });
            var part = Job006_1Tests.NewGood("F" + tag, unit);
            var batch = batches ? product.Batches.Single() : null;
            using var scope = program.Services.CreateScope();
            var inventory = scope.ServiceProvider.GetRequiredService<IInventoryRepository>();
            CBOM post(CBOM bom, double qty)
            {
                var vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(inventory.ConvertBomToViewModel(bom)));
                vm["Qty"] = qty;
                var posted = inventory.ConvertViewModelToBom(vm).GetAwaiter().GetResult();
                Assert.Equal(new Tuple<bool, int>(true, 1), inventory.SaveBOMList(new List<CBOM> { posted }, new List<CBOM>()).GetAwaiter().GetResult());
                return Assert.Single(CBOM.GetForGood(product.ID, batch?.ID ?? 0));
            }
            var saved = post(new CBOM { Good = product, Batch = batch, DetailGood = part }, 3);
            Assert.Equal((product.ID, batch?.ID ?? 0, part.ID, 3.0), (saved.GoodID, saved.BatchID, saved.DetailGoodID, saved.Qty));
            var edited = post(saved, 5);
            Assert.Equal((saved.ID, 5.0), (edited.ID, edited.Qty));
        }
        if (batches)
            Job006_1Tests.WithGoodSettings(test);
        else
            test();
    }

    // Inventory: a new bill of materials row, its part not chosen yet (so no unit), takes the good's unit.
    [Fact]
    public void JobW_8_InventoryRepository_BomWithoutPart()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var unit = Job006_1Tests.Unit("U" + tag);
        var product = Job006_1Tests.NewGood("P" + tag, unit);
        using var scope = program.Services.CreateScope();
        var vm = scope.ServiceProvider.GetRequiredService<IInventoryRepository>().ConvertBomToViewModel(new CBOM { Good = product });
        Assert.Equal(unit.ID, JsonSerializer.SerializeToElement(vm).GetProperty("UnitID").GetInt32());
    }

    // Inventory: two receipt kinds merged under the name chosen; the kind of the higher ID goes, its documents move to the
    // other. A kind that differs (priced) is refused, and its documents stay with it.
    [Fact]
    public async Task JobW_8_InventoryRepository_MergeKinds()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var first = Job008_1Tests.Kind(EInvDocType.GoodIn, tag + "a");
        var second = Job008_1Tests.Kind(EInvDocType.GoodIn, tag + "b");
        var doc = Job008_1Tests.Doc(EInvDocType.GoodIn, stock, second, Job008_1Tests.Good(stock, tag), 3);
        using var scope = program.Services.CreateScope();
        var kept = await scope.ServiceProvider.GetRequiredService<IInventoryRepository>().MergeInvDocKind(first.ID, second.ID, "M" + tag);
        Assert.Equal((first.ID, "M" + tag), (kept.ID, kept.Name));
        Assert.Equal(first.ID, CPersistable.GetX<CInvDoc>(doc.ID).InvDocKind.ID);
        Assert.Null(CPersistable.Get<CInvDocKind>(second.ID));

        var priced = Job008_1Tests.Kind(EInvDocType.GoodIn, tag + "p", true);
        var pricedDoc = Job008_1Tests.Doc(EInvDocType.GoodIn, stock, priced, Job008_1Tests.Good(stock, tag + "p"), 1);
        await Assert.ThrowsAnyAsync<Exception>(() => scope.ServiceProvider.GetRequiredService<IInventoryRepository>().MergeInvDocKind(first.ID, priced.ID, "M" + tag));
        Assert.Equal(priced.ID, CPersistable.GetX<CInvDoc>(pricedDoc.ID).InvDocKind.ID);
    }

    // Inventory: the goods list with no stock chosen gives the goods of every stock, an idle one only when idle goods are
    // shown.
    [Fact]
    public async Task JobW_8_InventoryRepository_GetGoods()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var (good, idle) = (Job008_1Tests.Good(stock, tag), Job008_1Tests.Good(stock, tag + "i"));
        var leaf = (IGoodLeaf)Assert.Single(CInventoryMgr.GoodFactory.GetLeafList(Condition.Make("{0}.BizRef.Name", idle.Name)));
        (leaf.IsIdle, ((IGood)leaf.BizRef).IsIdle) = (true, true);
        ((CPersistable)leaf.BizRef).Save();
        leaf.Save();
        using var scope = program.Services.CreateScope();
        var inventory = scope.ServiceProvider.GetRequiredService<IInventoryRepository>();
        async Task<List<int>> goods(bool showIdle) => (await inventory.GetGoods(showIdle)).Where(n => n.IsLeaf).Select(n => n.BizRef.ID).ToList();
        var (active, all) = (await goods(false), await goods(true));
        Assert.Contains(good.ID, active);
        Assert.DoesNotContain(idle.ID, active);
        Assert.Contains(idle.ID, all);
    }

    // Inventory: the goods tree's groups asked for by a condition (a group's name) are the groups it names alone.
    [Fact]
    public async Task JobW_8_InventoryRepository_GetGoodNodes()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        Job008_1Tests.Good(stock, tag + "a");
        Job008_1Tests.Good(stock, tag + "b");
        using var scope = program.Services.CreateScope();
        var nodes = await scope.ServiceProvider.GetRequiredService<IInventoryRepository>().GetGoodNodes(Condition.Make("{0}.Name", "GG" + tag + "a"));
        Assert.Equal("GG" + tag + "a", Assert.Single(nodes).Name);
    }

    // Sale, Purchase, Inventory: two goods of the tree merged through its repository leave the destination's leaf alone in
    // their group's list read before, and no source good; the source's barcode is the destination's.
    [Theory]
    [InlineData("Sale")]
    [InlineData("Purchase")]
    [InlineData("Inventory")]
    public async Task JobW_8_Repositories_MergeGood(string tree)
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (factory, group) = GoodGroup(tree, tag);
        IGoodLeaf Leaf(string name)
        {
            var leaf = (IGoodLeaf)factory.NewLeaf(group);
            leaf.BizRef.Name = name + tag;
            leaf.BizRef.Unit = Job006_1Tests.Unit("U" + tag);
            ((CPersistable)leaf.BizRef).Save();
            leaf.Save();
            return leaf;
        }
        var (source, kept) = (Leaf("A"), Leaf("B"));
        IList<ITreeNode> leaves() => factory.GetLeafList(Condition.MakeNumeric("{0}.Parent", group.ID)).Cast<ITreeNode>().ToList();
        Assert.Equal(2, leaves().Count);
        var barcode = new CBarcode { Good = source.BizRef, Code = "B" + tag };
        barcode.Save();
        using var scope = program.Services.CreateScope();
        var services = scope.ServiceProvider;
        await (tree == "Sale" ? services.GetRequiredService<ISaleRepository>().MergeGood(source.ID, kept.ID)
            : tree == "Purchase" ? services.GetRequiredService<IPurchaseRepository>().MergeGood(source.ID, kept.ID)
            : services.GetRequiredService<IInventoryRepository>().MergeGood(source.ID, kept.ID));
        Assert.Equal(kept.ID, Assert.Single(leaves()).ID);
        Assert.Null(CPersistable.Get<CGood>(source.BizRef.ID));
        Assert.Equal(kept.BizRef.ID, CPersistable.GetX<CBarcode>(barcode.ID).Good.ID);
    }

    // Sale: an invoice posted as the client posts it (the converter the program registers for invoices) becomes a
    // document with its customer and line, saved through the repository and read back as the client reads it.
    [Fact]
    public void JobW_8_SaleRepository() => Job014_1Tests.WithSale(_ =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var vm = JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocNo": "", "DocDate": "{{CalrenorDateTime.ShamsiToday()}}", "Comments": "W.8", "CurrentCurrency": {{(int)ECurrency.IRR}},
             "DocKind": {{(int)EDocKind.One}}, "OrderType": 0, "ObjVer": 0, "Customer": {"ID": {{customer.ID}}}, "Apxes": [],
             "Items": [{"ID": 0, "RowNo": 1, "Good": {"ID": {{good.ID}}}, "Unit": {"ID": {{good.Unit.ID}}}, "Dsc": "W.8",
                        "InputQty": 2, "PackCount": 2, "UnitAmount": 150, "DiscountType": 0, "ItemDiscount": 0, "RefDocID": 0}]}
            """);
        var type = CSaleMgr.SaleDocTypeFactory.InvoiceType;
        using var scope = program.Services.CreateScope();
        var sale = scope.ServiceProvider.GetRequiredService<ISaleRepository>();
        var invoice = sale.ConvertViewModelToSaleDoc(CAbstractSaleDoc.NewSaleDoc(type), vm);
        sale.SaveSaleDoc(invoice).GetAwaiter().GetResult();
        var read = sale.ConvertSaleDocToViewModel(sale.GetSaleDoc(type, invoice.ID).GetAwaiter().GetResult());
        Assert.Equal((invoice.ID, "W.8"), ((int)read["ID"], $"{read["Comments"]}"));
        Assert.Equal(customer.ID, ((ViewModel)read["Customer"])["ID"]);
        var line = CPersistable.GetX<CAbstractSaleDoc>(invoice.ID).Items.Single();
        Assert.Equal((good.ID, 2.0, 300.0), (line.Good.ID, line.Qty, line.Amount));
    });

    // Sale: a new invoice posted with the number of one saved before, saved with its status changed, takes a new number
    // and is confirmed.
    [Fact]
    public void JobW_8_SaleRepository_TakenNumber() => Job014_1Tests.WithSale(_ =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (customer, good) = (Job014_1Tests.Customer(tag), Job014_1Tests.Good(tag));
        var type = CSaleMgr.SaleDocTypeFactory.InvoiceType;
        using var scope = program.Services.CreateScope();
        var sale = scope.ServiceProvider.GetRequiredService<ISaleRepository>();
        CAbstractSaleDoc post(string docNo) => sale.ConvertViewModelToSaleDoc(CAbstractSaleDoc.NewSaleDoc(type), JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocNo": "{{docNo}}", "DocDate": "{{CalrenorDateTime.ShamsiToday()}}", "CurrentCurrency": {{(int)ECurrency.IRR}},
             "DocKind": {{(int)EDocKind.One}}, "OrderType": 0, "ObjVer": 0, "Customer": {"ID": {{customer.ID}}}, "Apxes": [],
             "Items": [{"ID": 0, "RowNo": 1, "Good": {"ID": {{good.ID}}}, "Unit": {"ID": {{good.Unit.ID}}}, "Dsc": "W.8",
                        "InputQty": 1, "PackCount": 1, "UnitAmount": 100, "DiscountType": 0, "ItemDiscount": 0, "RefDocID": 0}]}
            """));
        var first = post("");
        sale.SaveSaleDoc(first).GetAwaiter().GetResult();
        var second = post($"{first.DocNo}");
        sale.SaveSaleDoc(second, false, true).GetAwaiter().GetResult();
        var saved = CPersistable.GetX<CAbstractSaleDoc>(second.ID);
        Assert.NotEqual(first.DocNo, saved.DocNo);
        Assert.Equal(EDocStatus.Confirm, saved.DocStatus);
    });

    // Sale: the goods list gives the goods of the tree, an idle one only when idle goods are shown; asked by a code, the
    // good of that code; asked for the goods whose prices come from the web, the good of the price list that names its
    // price's address.
    [Fact]
    public async Task JobW_8_SaleRepository_GetGoods()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (good, idle) = (Job014_1Tests.Good(tag), Job014_1Tests.Good(tag + "i"));
        var leaf = (IGoodLeaf)Assert.Single(CSaleMgr.GoodFactory.GetLeafList(Condition.MakeNumeric("{0}.BizRef", idle.ID)));
        (leaf.IsIdle, ((IGood)leaf.BizRef).IsIdle) = (true, true);
        ((CPersistable)leaf.BizRef).Save();
        leaf.Save();
        good.Comments = "PriceUrl: http://127.0.0.1/" + tag;
        ((CPersistable)good).Save();
        CSalePrice list = null;
        await Job006_3Tests.WithUser(async _ =>
        {
            list = Job006_3Tests.NewList("L" + tag);
            Assert.True(await CSalePrice.SaveItemsAsync(new List<CSalePriceItem> { Job006_3Tests.Item(list, good, "1403/01/01", 100, EDiscountType.Amount, 0),
                Job006_3Tests.Item(list, idle, "1403/01/01", 100, EDiscountType.Amount, 0) }, new List<CSalePriceItem>()));
        });
        using var scope = program.Services.CreateScope();
        var sale = scope.ServiceProvider.GetRequiredService<ISaleRepository>();
        async Task<List<int>> goods(bool showIdle, double code = 0, bool priced = false) =>
            (await sale.GetGoods(showIdle, code, priced, list.ID)).Where(n => n.IsLeaf).Select(n => n.BizRef.ID).ToList();
        var (active, all) = (await goods(false), await goods(true));
        Assert.Contains(good.ID, active);
        Assert.DoesNotContain(idle.ID, active);
        Assert.Contains(idle.ID, all);
        Assert.Equal(good.ID, Assert.Single(await goods(true, good.Code)));
        Assert.Equal(good.ID, Assert.Single(await goods(true, 0, true)));
    }

    // Sale: a saved order read through GetSaleOrder, as the order screen reads it, becomes its view model with its line,
    // whose good's packing and batch come along as the client receives them (serialised after the call).
    [Fact]
    public void JobW_8_SaleRepository_Order() => Job014_1Tests.WithSale(_ => Job006_1Tests.WithGoodSettings(() =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var type = CSaleMgr.SaleDocTypeFactory.SaleOrderType;
        var packing = new CPacking { Name = "P" + tag };
        packing.Save();
        var good = CPersistable.GetX<CGood>(Job014_1Tests.Good(tag).ID);
        good.HasBatch = true;
        good.AddPacking(packing);
        good.AddBatch(CBatch.New(good, true));
        good.Save();
        var order = Job014_1Tests.Doc(type, Job014_1Tests.Customer(tag), good, 2, 50);
        using var scope = program.Services.CreateScope();
        var sale = scope.ServiceProvider.GetRequiredService<ISaleRepository>();
        var vm = JsonSerializer.SerializeToElement(sale.ConvertSaleDocToViewModel(sale.GetSaleOrder(type, order.ID).GetAwaiter().GetResult()));
        var line = Assert.Single(vm.GetProperty("Items").EnumerateArray());
        Assert.Equal((good.ID, 100.0), (line.GetProperty("Good").GetProperty("ID").GetInt32(), line.GetProperty("Amount").GetDouble()));
        Assert.Equal(packing.ID, Assert.Single(line.GetProperty("Good").GetProperty("Packings").EnumerateArray()).GetProperty("ID").GetInt32());
        Assert.Equal(good.Batches.Single().ID, Assert.Single(line.GetProperty("Good").GetProperty("Batches").EnumerateArray()).GetProperty("ID").GetInt32());
    }));

    // Sale: the sale screen's customer list gives a signed-in user without limited roots the nodes that the person
    // tree's customer list gives, a customer at the top of the tree among them.
    [Fact]
    public async Task JobW_8_SaleRepository_Customers()
    {
        program.SignIn();
        var customer = Job014_1Tests.Customer(Guid.NewGuid().ToString("N")[..8]);
        var leaf = CPersonMgr.CustomerFactory.GetLeafList(Condition.MakeNumeric("{0}.BizRef", customer.ID), false).Single();
        using var scope = program.Services.CreateScope();
        var listed = (await scope.ServiceProvider.GetRequiredService<ISaleRepository>().GetCustomers("")).Select(n => n.ID).Order();
        var persons = (await scope.ServiceProvider.GetRequiredService<IPersonRepository>().GetCustomers()).Select(n => n.ID).Order();
        Assert.Contains(leaf.ID, listed);
        Assert.Equal(persons, listed);
    }

    // Purchase: an invoice posted as the client posts it (the converter the program registers for purchase invoices)
    // becomes a document with its vendor and line, and is saved through the repository (validated, saved, committed);
    // saved again with its status changed, it is confirmed, and the next time taken back to draft.
    [Fact]
    public void JobW_8_PurchaseRepository() => Job012_1Tests.WithPurchase(setup =>
    {
        var date = CalrenorDateTime.ShamsiToday();
        var vm = JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocNo": "", "DocDate": "{{date}}", "Comments": "W.8", "CurrentCurrency": {{(int)ECurrency.IRR}},
             "DocKind": {{(int)EDocKind.One}}, "ObjVer": 0, "Vendor": {"ID": {{setup.Vendor.ID}}}, "SarfaslType": {{(int)ESarfaslType.TradeGood}},
             "VajhType": 0, "SaleInvoiceDate": "{{date}}", "SaleInvoiceNo": "W8", "Apxes": [], "DocItems": [],
             "Items": [{"ID": 0, "RowNo": 1, "Good": {"ID": {{setup.Good.ID}}}, "Unit": {"ID": {{setup.Good.Unit.ID}}},
                        "Dsc": "W.8", "InputQty": 2, "PackCount": 2, "PackOrUnitAmount": 500, "DiscountType": 0,
                        "PackOrUnitDiscount": 0, "RefDocID": 0, "SaleUnitPrice": 0}]}
            """);
        using var scope = program.Services.CreateScope();
        var purchase = scope.ServiceProvider.GetRequiredService<IPurchaseRepository>();
        var invoice = purchase.ConvertViewModelToPurchaseDoc(
            CAbstractPurchaseDoc.NewPurchaseDoc(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType), vm);
        Assert.Null(purchase.SavePurchaseDoc(invoice).GetAwaiter().GetResult().Message);
        var saved = CPersistable.GetX<CPurchaseInvoice>(invoice.ID);
        Assert.Equal((setup.Vendor.ID, "W.8"), (saved.Vendor.ID, saved.Comments));
        Assert.Equal((setup.Good.ID, 2.0, 1000.0), saved.Items.Select(i => (i.Good.ID, i.Qty, i.Amount)).Single());
        foreach (var status in new[] { EDocStatus.Confirmed, EDocStatus.Draft })
        {
            var read = purchase.GetPurchaseDoc(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType, invoice.ID).GetAwaiter().GetResult();
            Assert.Null(purchase.SavePurchaseDoc(read, xIsChangeState: true).GetAwaiter().GetResult().Message);
            Assert.Equal(status, CPersistable.GetX<CPurchaseInvoice>(invoice.ID).DocStatus);
        }
    });

    // Sale lists: an order carrying tax listed by the documents' screen with its tax, and a confirmed invoice listed among
    // the invoices that the tax authority has not taken yet. The Detail view, posted as the client posts it, lists a
    // two-line invoice a row a line with the lines' weights, and with a good chosen that good's line only; the sales
    // report by good gives the same weights line by line.
    [Fact]
    public void JobW_8_SaleRepository_Lists() => Job014_1Tests.WithSale(_ =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var invoice = Job017_1Tests.Invoice(tag, 2);
        var good = Job014_1Tests.Good("O" + tag);
        good.HasTax = true;
        ((CPersistable)good).Save();
        var order = Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.SaleOrderType, invoice.Customer, good, 2, 150, d =>
        {
            d.HasTaxForBinding = true;
            d.Items.Single().TaxAmount = 27;
            d.Items.Single().TollAmount = 3;
        });
        using var scope = program.Services.CreateScope();
        var orders = (IEnumerable<SaleDocProxy>)scope.ServiceProvider.GetRequiredService<ISaleRepository>()
            .GetSaleDocsList(CSaleMgr.SaleDocTypeFactory.SaleOrderType).GetMasterDataAsync().Result;
        Assert.Equal(30.0, Assert.Single(orders, r => r.ID == order.ID).TaxAndTollAmount);
        var toTaxGov = (IEnumerable<CViewModel>)scope.ServiceProvider.GetRequiredService<ITaxGovRepository>().GetSaleInvoicesToTaxGov().GetMasterDataAsync().Result;
        Assert.Equal(400.0, Convert.ToDouble(Assert.Single(toTaxGov, r => r.ID == invoice.ID)["Amount"]));

        var (first, second) = (Job014_1Tests.Good("D" + tag), Job014_1Tests.Good("E" + tag));
        var twoLines = Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, invoice.Customer, first, 3, 100, d =>
        {
            var item = d.NewItem();
            item.Good = second;
            item.Unit = second.Unit;
            item.InputQty = 4;
            item.calcQty();
            item.UnitAmount = 50;
            d.AddItem(item);
            d.Items.First().Weight = 2.5;
            item.Weight = 1.5;
        });
        IEnumerable<SaleDocProxy> Detail(string filters) => ((IEnumerable<SaleDocProxy>)scope.ServiceProvider.GetRequiredService<ISaleRepository>()
            .GetSaleDocsList(CSaleMgr.SaleDocTypeFactory.InvoiceType, JsonSerializer.Deserialize<ViewModel>(filters)).GetMasterDataAsync().Result)
            .Where(r => r.ID == twoLines.ID).OrderBy(r => r.ItemRowNo);
        Assert.Equal(new[] { (1, first.Name, 300.0, 7.5), (2, second.Name, 200.0, 6.0) },
            Detail("""{"CurrentView":"Detail"}""").Select(r => (r.ItemRowNo, r.ItemGoodName, r.ItemAmount, r.ItemWeight)));
        Assert.Equal(new[] { 2 }, Detail($$"""{"CurrentView":"Detail","Good":[{{second.ID}}]}""").Select(r => r.ItemRowNo));
        var report = CSaleMgr.Instance().GetRptCustomerDetailSale(CSaleMgr.SaleDocTypeFactory.InvoiceType, Condition.MakeNumeric("{0}.SaleDoc.ID", twoLines.ID),
            false, false, false, false, true, false, false, false, false, null, null, "", new string[0]);
        Assert.Equal(new[] { 6.0, 7.5 }, ((IEnumerable<CRptSale>)report.DataSource).Select(r => r.TotalWeight).Order());
    });

    // Sale and purchase lists: filtered by customer or vendor, as the client posts it, list only that person's documents.
    [Fact]
    public void JobW_8_Repositories_PersonFilters() => Job014_1Tests.WithSale(_ => Job012_1Tests.WithPurchase(setup =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var good = Job014_1Tests.Good(tag);
        var invoices = new[] { tag, "O" + tag }.Select(t => Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, Job014_1Tests.Customer(t), good, 1, 100)).ToList();
        var type = CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType;
        var vendor = Job021_1Tests.NewPerson(CPersonMgr.VendorFactory, "W" + tag);
        vendor.Save();
        var orders = new[] { setup, setup with { Vendor = vendor.BizRef } }
            .Select(s =>
            {
                var order = Job012_1Tests.NewDoc<CPurchaseOrder>(type, s, 1, 100);
                order.Save();
                return order;
            }).ToList();
        using var scope = program.Services.CreateScope();
        var sales = (IEnumerable<SaleDocProxy>)scope.ServiceProvider.GetRequiredService<ISaleRepository>().GetSaleDocsList(CSaleMgr.SaleDocTypeFactory.InvoiceType,
            JsonSerializer.Deserialize<ViewModel>($$"""{"Customer":[{{invoices[0].Customer.ID}}]}""")).GetMasterDataAsync().Result;
        Assert.Equal(invoices[0].ID, Assert.Single(sales).ID);
        var purchases = (IEnumerable<PurchaseDocProxy>)scope.ServiceProvider.GetRequiredService<IPurchaseRepository>().GetPurchaseDocsList(type,
            JsonSerializer.Deserialize<ViewModel>($$"""{"Vendor":[{{setup.Vendor.ID}}]}""")).GetMasterDataAsync().Result;
        Assert.Equal(orders[0].ID, Assert.Single(purchases).ID);
    }));

    // Sale list: filtered by the city value that its City lookup offers the client, lists only that city's customer's document.
    [Fact]
    public void JobW_8_SaleRepository_CityFilter() => Job014_1Tests.WithSale(_ =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var good = Job014_1Tests.Good(tag);
        var docs = new[] { "Y" + tag, "Z" + tag }.Select(city =>
        {
            var customer = Job014_1Tests.Customer(city);
            customer.City = city;
            ((CPersistable)customer).Save();
            return Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, customer, good, 1, 100);
        }).ToList();
        using var scope = program.Services.CreateScope();
        var sale = scope.ServiceProvider.GetRequiredService<ISaleRepository>();
        var lookup = JsonSerializer.SerializeToElement(WebCommon.CalrenorWebExtensions.ToViewModel(
            sale.GetSaleDocsList(CSaleMgr.SaleDocTypeFactory.InvoiceType)["City"].Lookup));
        var city = lookup.EnumerateArray().Single(c => c.GetProperty("Text").ToString() == "Y" + tag).GetProperty("Value");
        var sales = (IEnumerable<SaleDocProxy>)sale.GetSaleDocsList(CSaleMgr.SaleDocTypeFactory.InvoiceType,
            JsonSerializer.Deserialize<ViewModel>($$"""{"City":[{{city.GetRawText()}}]}""")).GetMasterDataAsync().Result;
        Assert.Equal(docs[0].ID, Assert.Single(sales).ID);
    });

    // Sale order list: a second user, not an administrator, lists the order that user created and not the administrator's.
    [Fact]
    public void JobW_8_SaleRepository_UserOrders() => Job014_1Tests.WithSale(_ =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (type, customer, good) = (CSaleMgr.SaleDocTypeFactory.SaleOrderType, Job014_1Tests.Customer(tag), Job014_1Tests.Good(tag));
        var signedIn = AccessMgr.Instance().CurrentUser;
        try
        {
            Job001_1Tests.NewUser("a" + tag, "secret", AccessMgr.Instance().CreateAdminRole("ACCESSCONTROL", "امنيت"));
            var admins = Job014_1Tests.Doc(type, customer, good, 1, 100);
            var user = program.SignIn().User;
            var own = Job014_1Tests.Doc(type, customer, good, 2, 100);
            using var scope = program.Services.CreateScope();
            var orders = (IEnumerable<SaleDocProxy>)scope.ServiceProvider.GetRequiredService<ISaleRepository>()
                .GetSaleOrdersList(type, JsonSerializer.Deserialize<ViewModel>("{}")).GetMasterDataAsync().Result;
            Assert.Equal(user.ID, own.GenericDoc.Creator.ID);
            Assert.Equal(new[] { own.ID }, orders.Where(r => r.ID == own.ID || r.ID == admins.ID).Select(r => r.ID));
        }
        finally
        {
            AccessMgr.Instance().CurrentUser = signedIn;
        }
    });

    // Purchase lists: an order carrying tax listed by the documents' screen with its tax and total, and in the Detail view,
    // posted as the client posts it, a two-line order a row a line with the line's weight (weight × qty), and in the Master
    // view with the lines' total; of a requisition's two complements, the one made idle is listed only once the idle status
    // is ticked.
    [Fact]
    public void JobW_8_PurchaseRepository_Lists() => Job012_1Tests.WithPurchase(setup =>
    {
        var factory = CPurchaseMgr.PurchaseDocTypeFactory;
        var order = Job012_1Tests.NewDoc<CPurchaseOrder>(factory.PurchaseOrderType, setup, 2, 1000);
        order.HasTax = true;
        order.Items.Single().TaxAmount = 90;
        order.Items.Single().TollAmount = 10;
        order.Save();
        var req = Job012_2Tests.NewReq(setup, Job008_1Tests.Stock(Guid.NewGuid().ToString("N")[..8]), 5);
        var complements = Enumerable.Range(0, 2).Select(_ =>
        {
            var complement = CPurchaseMgr.CopyGoodDoc(req, factory.PurchaseReqCompliment);
            complement.Save();
            return complement;
        }).ToList();
        CPersistable.GetX<CPurchaseReqCompliment>(complements[1].ID).SetIdle();
        using var scope = program.Services.CreateScope();
        var purchase = scope.ServiceProvider.GetRequiredService<IPurchaseRepository>();
        var orders = (IEnumerable<PurchaseDocProxy>)purchase.GetPurchaseDocsList(factory.PurchaseOrderType).GetMasterDataAsync().Result;
        var row = Assert.Single(orders, r => r.ID == order.ID);
        Assert.Equal((100.0, 2100.0), (row.TaxAndTollAmount, row.PurchaseDocAmount));
        var twoLines = Job012_1Tests.NewDoc<CPurchaseOrder>(factory.PurchaseOrderType, setup, 3, 1000);
        var line = twoLines.NewItem();
        line.Good = setup.Good;
        line.Unit = setup.Good.Unit;
        line.InputQty = 4;
        line.UnitAmount = 50;
        line.calcQty();
        twoLines.Items.Add(line);
        foreach (var l in twoLines.Items) l.Weight = l.RowNo * 1.5;
        twoLines.Save();
        IEnumerable<PurchaseDocProxy> Rows(string view) => ((IEnumerable<PurchaseDocProxy>)purchase.GetPurchaseDocsList(factory.PurchaseOrderType,
            JsonSerializer.Deserialize<ViewModel>($$"""{"CurrentView":"{{view}}"}""")).GetMasterDataAsync().Result).Where(r => r.ID == twoLines.ID);
        Assert.Equal(new[] { ("1", setup.Good.Name, 3000.0, 4.5), ("2", setup.Good.Name, 200.0, 12.0) },
            Rows("Detail").Select(r => (r.ItemRowNo, r.ItemGoodName, r.ItemAmount, r.ItemWeight)).Order());
        Assert.Equal(16.5, Assert.Single(Rows("Master")).TotalWeight);
        IEnumerable<int> Listed(ViewModel filters) => ((IEnumerable<PurchaseReqComplimentProxy>)purchase.GetPurchaseReqComplimentList(filters)
            .GetMasterDataAsync().Result).Select(r => r.ID).Intersect(complements.Select(c => c.ID)).Order();
        Assert.Equal(new[] { complements[0].ID }, Listed(null));
        var withIdle = CalrenorOther.EnumToTextValue<EDocStatus, int>(0).Select(t => t.Value).Append("Idle").ToArray();
        Assert.Equal(complements.Select(c => c.ID).Order(), Listed(new ViewModel { { "DocStatus", withIdle } }));
    });

    // Purchase lists narrowed, as the client posts them, by place and by reference document: of two invoices of two places,
    // the one made from an order is listed alone by its place, and by its order's number.
    [Fact]
    public void JobW_8_PurchaseRepository_PlaceAndRefDoc() => Job002_3Tests.WithParams(new() { ["UsePlace"] = "1" }, () => Job012_1Tests.WithPurchase(setup =>
    {
        var factory = CPurchaseMgr.PurchaseDocTypeFactory;
        var order = Job012_1Tests.NewDoc<CPurchaseOrder>(factory.PurchaseOrderType, setup, 1, 100);
        order.Save();
        var places = new List<CPlace>();
        var invoices = new[] { true, false }.Select(matching =>
        {
            var invoice = Job012_1Tests.NewDoc<CPurchaseInvoice>(factory.PurchaseInvoiceType, setup, 1, 100);
            invoice.Place = CPlaceFactory.Instance().NewLeaf(null);
            invoice.Place.Name = "W8" + Guid.NewGuid().ToString("N")[..8];
            invoice.Place.Save();
            places.Add(invoice.Place);
            invoice.RefDoc = matching ? order.GenericDoc : null;
            invoice.Save();
            return invoice.ID;
        }).ToList();
        using var scope = program.Services.CreateScope();
        var purchase = scope.ServiceProvider.GetRequiredService<IPurchaseRepository>();
        bool[] listed(string filters) => invoices.Select(((IEnumerable<PurchaseDocProxy>)purchase.GetPurchaseDocsList(factory.PurchaseInvoiceType,
            JsonSerializer.Deserialize<ViewModel>(filters)).GetMasterDataAsync().Result).Select(r => r.ID).Contains).ToArray();
        Assert.Equal(new[] { true, false }, listed($$"""{"Place": [{{places[0].ID}}]}"""));
        Assert.Equal(new[] { true, false }, listed($$"""{"RefDocNo": "{{order.DocNo}}"}"""));
    }));

    // Purchase list with two branches in use, narrowed by the reference branch as the client posts it: of two invoices
    // made from orders of branches one and two, the one from branch two's order is listed alone.
    [Fact]
    public void JobW_8_PurchaseRepository_RefDocKind() => Job002_3Tests.WithParams(new() { ["UsedDocKind"] = "3" }, () => Job012_1Tests.WithPurchase(setup =>
    {
        var factory = CPurchaseMgr.PurchaseDocTypeFactory;
        var invoices = new[] { EDocKind.One, EDocKind.Two }.Select(kind =>
        {
            var order = Job012_1Tests.NewDoc<CPurchaseOrder>(factory.PurchaseOrderType, setup, 1, 100);
            order.DocKind = kind;
            order.Save();
            var invoice = Job012_1Tests.NewDoc<CPurchaseInvoice>(factory.PurchaseInvoiceType, setup, 1, 100);
            invoice.RefDoc = order.GenericDoc;
            invoice.Save();
            return invoice.ID;
        }).ToList();
        using var scope = program.Services.CreateScope();
        var listed = ((IEnumerable<PurchaseDocProxy>)scope.ServiceProvider.GetRequiredService<IPurchaseRepository>().GetPurchaseDocsList(factory.PurchaseInvoiceType,
            JsonSerializer.Deserialize<ViewModel>($$"""{"RefDocKind": [{{(int)EDocKind.Two}}]}""")).GetMasterDataAsync().Result).Select(r => r.ID);
        Assert.Equal(new[] { invoices[1] }, listed.Intersect(invoices));
    }));

    // Purchase requisition list, as the client lists it: a confirmed requisition with a stock, place and project is listed
    // with them, its creator, its confirmer and its confirm date.
    [Fact]
    public void JobW_8_PurchaseRepository_ReqList() => Job012_1Tests.WithPurchase(setup =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (place, project) = (CPlaceFactory.Instance().NewLeaf(null), CProjectFactory.Instance().NewLeaf(null));
        foreach (var account in new CPersistable[] { place, project })
        {
            ((ITreeNode)account).Name = "W8" + tag;
            account.Save();
        }
        var stock = Job008_1Tests.Stock(tag);
        var req = Job012_2Tests.NewReq(setup, stock, 5, r => (r.Place, r.Project) = (place, project));
        using var scope = program.Services.CreateScope();
        var rows = (IEnumerable<PurchaseReqProxy>)scope.ServiceProvider.GetRequiredService<IPurchaseRepository>()
            .GetPurchaseReqList(JsonSerializer.Deserialize<ViewModel>("{}")).GetMasterDataAsync().Result;
        var row = Assert.Single(rows, r => r.ID == req.ID);
        var user = AccessMgr.Instance().CurrentUser.Name;
        Assert.Equal((CalrenorDateTime.ShamsiToday(), stock.Name, place.Name, project.Name, user, user),
            (row.ConfirmDate, row.StockName, row.PlaceName, row.ProjectName, row.CreatorName, row.ConfirmerName));
    });

    // A purchase invoice made from an order is listed, as the client lists it, with its vendor's city, address and
    // sub-ledger code, its place, its amount before tax and the return made from it; the order with the invoice made from it.
    [Fact]
    public void JobW_8_PurchaseRepository_ListColumns() => Job002_3Tests.WithParams(new() { ["UsePlace"] = "1" }, () => Job012_1Tests.WithPurchase(setup =>
        Job002_3Tests.WithParams(new() { ["TaxDebitAccountID"] = setup.Discount.ID.ToString() }, () =>
    {
        var factory = CPurchaseMgr.PurchaseDocTypeFactory;
        var vendor = (CBasePerson)setup.Vendor;
        vendor.City = "W8City";
        vendor.Address = "W8 Street 1";
        vendor.Save();
        var order = Job012_1Tests.NewDoc<CPurchaseOrder>(factory.PurchaseOrderType, setup, 4, 1000);
        order.Save();
        order.UpToConfirm();
        var invoice = Job012_1Tests.NewDoc<CPurchaseInvoice>(factory.PurchaseInvoiceType, setup, 4, 1000);
        invoice.HasTax = true;
        invoice.Items.Single().TaxAmount = 360;
        invoice.Place = CPlaceFactory.Instance().NewLeaf(null);
        invoice.Place.Name = "W8" + Guid.NewGuid().ToString("N")[..8];
        invoice.Place.Save();
        invoice.RefDoc = order.GenericDoc;
        invoice.Save();
        invoice.UpToConfirm();
        var reject = CPurchaseRejectInvoice.New(CPersistable.GetX<CPurchaseInvoice>(invoice.ID));
        reject.SaleInvoiceNo = "R" + reject.DocNo;
        reject.SaleInvoiceDate = reject.DocDate;
        reject.Save();
        using var scope = program.Services.CreateScope();
        var purchase = scope.ServiceProvider.GetRequiredService<IPurchaseRepository>();
        JsonElement Row(Type type, int id) => JsonSerializer.SerializeToElement(((IEnumerable<PurchaseDocProxy>)purchase.GetPurchaseDocsList(type,
            JsonSerializer.Deserialize<ViewModel>("""{"CurrentView":"Master"}""")).GetMasterDataAsync().Result).Single(r => r.ID == id));
        var row = Row(factory.PurchaseInvoiceType, invoice.ID);
        Assert.Equal(("W8City", "W8 Street 1", vendor.SubSb.Code, invoice.Place.Code, 4000.0, 4360.0, 1),
            (row.GetProperty("VendorCity").GetString(), row.GetProperty("VendorAddress").GetString(), row.GetProperty("VendorSubSbCode").GetInt64(),
             row.GetProperty("PlaceCode").GetInt64(), row.GetProperty("Amount").GetDouble(), row.GetProperty("PurchaseDocAmount").GetDouble(),
             row.GetProperty("DerivedRejectInvoiceCount").GetInt32()));
        Assert.Equal(1, Row(factory.PurchaseOrderType, order.ID).GetProperty("DerivedPurchaseInvoiceCount").GetInt32());
    })));
}
