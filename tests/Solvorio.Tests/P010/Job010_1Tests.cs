// 010.1: retail sale documents through the market's document factory (014's MarketSaleDocFactory) and the price
// lists of customer groups.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Solvorio.Tests.P014;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P010;

[Collection("Program")]
public class Job010_1Tests
{
    // A retail invoice made by the market's factory (handed in when the sale manager starts): one line by the good's ID
    // at the price of the default price list, qty of it, saved. Runs inside Job014_1Tests.WithSale.
    internal static IMarketSaleDoc Invoice(string tag, double qty)
    {
        var (_, sales) = Job003_1Tests.Accounts("S" + tag);
        var good = Job014_1Tests.Good(tag, sales);
        var list = Job006_3Tests.NewList("L" + tag);
        Assert.True(CSalePrice.SaveItemsAsync(new List<CSalePriceItem> { Job006_3Tests.Item(list, good, "1400/01/01", 12000, EDiscountType.Amount, 0) },
            new List<CSalePriceItem>()).Result);
        var old = CGoodMgr.Instance().DefaultSalePriceID;
        CGoodMgr.Instance().DefaultSalePriceID = list.ID;
        try
        {
            var invoice = CMarketMgr.SaleDocFactory.NewInvoice();
            invoice.Customer = Job014_1Tests.Customer(tag);
            var item = invoice.NewItem(good.ID, null);
            item.InputQtyForBinding = qty;
            invoice.AddItem(item);
            invoice.CalcTotalTaxAmount();
            invoice.Save();
            return invoice;
        }
        finally
        {
            CGoodMgr.Instance().DefaultSalePriceID = old;
        }
    }

    // The invoice is listed among the register's invoices with its customer and amount and read back; a return invoice
    // copied from it is a return, listed among the returns.
    [Fact]
    public Task Job010_1() => Job006_3Tests.WithUser(messages =>
    {
        Job014_1Tests.WithSale(receivable =>
        {
            var tag = Guid.NewGuid().ToString("N")[..8];
            var invoice = Invoice(tag, 3);
            Assert.True(invoice.IsSale());
            Assert.False(invoice.IsReject());

            var listed = Assert.Single(CMarketMgr.GetInvoiceModels("{0}.ID=" + invoice.ID));
            Assert.Equal(36000, Convert.ToDouble(listed["PersistPayableAmount"]));
            Assert.Equal(invoice.Customer.Name, listed["MarketCustomerName"]);
            var factory = CMarketMgr.SaleDocFactory;
            var back = factory.GetInvoice(invoice.ID);
            Assert.Equal(12000, Assert.Single(back.Items).UnitAmount);
            Assert.Equal(3, back.SumQty);

            var reject = factory.NewRejectInvoice(back);
            Assert.True(reject.IsReject());
            reject.Save();
            listed = Assert.Single(CMarketMgr.GetInvoiceModels("{0}.ID=" + reject.ID, reject: true));
            Assert.Equal(36000, Convert.ToDouble(listed["PersistPayableAmount"]));
            Assert.Empty(CMarketMgr.GetInvoiceModels("{0}.ID=" + reject.ID));
        });
        return Task.CompletedTask;
    });

    // A customer group and a customer each get a price list, found through the group and through the customer; another
    // list takes the group's place, none leaves the group without one, and a deleted customer takes its list along.
    [Fact]
    public Task Job010_1_CustomerPrices() => Job006_3Tests.WithUser(messages =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var factory = CPersonMgr.CustomerFactory;
        var group = factory.NewNode(null);
        group.Name = "G" + tag;
        group.Save();
        var customer = Job021_1Tests.NewPerson(factory, "C" + tag);
        customer.Parent = group;
        customer.Save();
        var list = Job006_3Tests.NewList("L" + tag);
        var own = Job006_3Tests.NewList("O" + tag);

        CCustomerSalePrice.SetSalePrice(group, list);
        CCustomerSalePrice.SetSalePrice(customer, own);
        Assert.Equal(list.ID, CCustomerSalePrice.GetSalePrice(group).ID);
        Assert.Equal(own.ID, CCustomerSalePrice.GetSalePrice(customer.BizRef).ID);
        var other = Job006_3Tests.NewList("M" + tag);
        CCustomerSalePrice.SetSalePrice(group, other);
        Assert.Equal(other.ID, CCustomerSalePrice.GetSalePrice(group).ID);
        Assert.Single(CPersistable.GetList<CCustomerSalePrice>("{0}.CustomerNode.ID=" + group.ID));

        CCustomerSalePrice.SetSalePrice(group, null);
        Assert.Null(CCustomerSalePrice.GetSalePrice(group));
        customer.Delete();
        Assert.Null(CCustomerSalePrice.GetSalePrice(customer.BizRef));
        return Task.CompletedTask;
    });

    // The register's customer search: every word must match, a number also matches the mobile.
    [Fact]
    public void Job010_1_CustomerSearch()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, "Ali" + tag);
        customer.BizRef.Mobile = "0912" + tag.GetHashCode().ToString("D7")[^7..];
        customer.Save();

        var found = Assert.Single(CMarketMgr.GetCustomerListModel("Ali" + tag + " " + customer.BizRef.Mobile[2..]));
        Assert.Equal(customer.BizRef.ID, Convert.ToInt32(found["ID"]));
        Assert.Empty(CMarketMgr.GetCustomerListModel("Ali" + tag + " 99" + customer.BizRef.Mobile[4..]));
        Assert.Empty(CMarketMgr.GetCustomerListModel("Ali" + tag + " Reza"));
    }
}
