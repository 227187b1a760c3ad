// 014.4: a sale document copied into another: a sale order's lines become an invoice that refers to the order.
using Solvorio.Common;
using Solvorio.Sale;
using Xunit;

namespace Solvorio.Tests.P014;

[Collection("Program")]
public class Job014_4Tests
{
    // An order of 4 at 25 copied as an invoice: the invoice has the order's customer and line and refers to the order.
    [Fact]
    public void Job014_4() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var order = Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.SaleOrderType, customer, good, 4, 25);

        var invoice = CSaleMgr.CopyGoodDoc(order, CSaleMgr.SaleDocTypeFactory.InvoiceType);
        invoice.Save();

        var found = CPersistable.GetX<CInvoice>(invoice.ID);
        Assert.Equal(customer.ID, found.Customer.ID);
        var item = Assert.Single(found.Items);
        Assert.Equal(good.ID, item.Good.ID);
        Assert.Equal(4, item.Qty);
        Assert.Equal(100, found.PayableAmount);
        Assert.Equal(order.ID, found.RefDoc?.ParentDoc?.ID);
    });
}
