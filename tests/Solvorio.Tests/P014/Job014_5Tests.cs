// 014.5: sale documents as Excel rows: the export that the program's business handler builds for a list of documents.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tests.P006;
using Xunit;

namespace Solvorio.Tests.P014;

[Collection("Program")]
public class Job014_5Tests
{
    // Two invoices of one and two lines listed for export give a header row and three item rows, each naming its
    // document's number and its good.
    [Fact]
    public void Job014_5() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var type = CSaleMgr.SaleDocTypeFactory.InvoiceType;
        var one = Job014_1Tests.Doc(type, customer, good, 1, 10);
        var two = Job014_1Tests.Doc(type, customer, good, 2, 20, d =>
        {
            var item = d.NewItem();
            item.Good = good;
            item.Unit = good.Unit;
            item.InputQty = 3;
            item.calcQty();
            item.UnitAmount = 30;
            d.AddItem(item);
        });
        var rows = new List<IDictionary<string, object>>
        {
            new Dictionary<string, object> { { "GenericDoc", "Invoice#" + one.ID } },
            new Dictionary<string, object> { { "GenericDoc", "Invoice#" + two.ID } },
        };
        var options = new ViewModel { { "SaleApxList", new List<IDictionary<string, object>>() } };

        var result = (ViewModel)CKernelMgr.HandleBizCustomization.Handle(null, "CAbstractSaleDoc.SaleDocListForExport", rows, null, options);
        Assert.Equal(3, Convert.ToInt32(result["rowCount"]));
        var data = (object[,])result["data"];
        Assert.Equal(4, data.GetLength(0));
        var docNos = Enumerable.Range(1, 3).Select(r => Convert.ToInt32(data[r, 0])).ToList();
        Assert.Equal(new[] { one.DocNo, two.DocNo, two.DocNo }.OrderBy(n => n), docNos.OrderBy(n => n));
        Assert.All(Enumerable.Range(1, 3), r => Assert.Contains(good.Name, Convert.ToString(data[r, 6])));
    });

    // A sheet whose columns are mapped by name, its tax column reading "دارد": the invoice read from it is saved with tax.
    [Fact]
    public Task Job014_5_ImportTaxColumnByName() => Job006_3Tests.WithUser(_ =>
    {
        Job014_1Tests.WithSale(receivable => Import());
        return Task.CompletedTask;
    });

    static void Import()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        SaleDocExcelHandler.LoadCachesAsync(CPersonMgr.GetFactory<ICustomer>()).Wait();
        var columns = new ViewModel();
        foreach (var name in new[] { "DocNo", "DocDate", "Customer", "Good", "Qty", "Amount", "HasTax" })
            columns["ColName_" + name] = "Sheet" + name;
        var row = new ViewModel
        {
            ["RowIndex"] = 1, ["SheetDocNo"] = new Random().Next(100000, 999999).ToString(), ["SheetDocDate"] = CalrenorDateTime.ShamsiToday(),
            ["SheetCustomer"] = customer.Name, ["SheetGood"] = good.Name, ["SheetQty"] = "2", ["SheetAmount"] = "140", ["SheetHasTax"] = "دارد",
        };

        var items = SaleDocExcelHandler.InitObject(new List<ViewModel> { row }, columns, null, null, out var rowErrors);
        Assert.Empty(rowErrors);
        using var dbs = new DBSession(false, true);
        var docs = SaleDocExcelHandler.InitSaleDoc(dbs, items, out var errors, out _, false, AccessControl.EDocKind.One, null, null, columns);
        Assert.Empty(errors);
        SaleDocExcelHandler.SaveSaleDoc(dbs, docs, false);
        Assert.True(CPersistable.GetX<CInvoice>(Assert.Single(docs).ID).HasTax);
    }
}
