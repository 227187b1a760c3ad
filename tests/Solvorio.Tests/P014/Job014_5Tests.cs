// 014.5: sale documents as Excel rows: the export that the program's business handler builds for a list of documents.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Sale;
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
}
