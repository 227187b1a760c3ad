// 014.2: retail market invoices through the market's document factory (014's MarketSaleDocFactory): a line made from a
// good and its barcode takes the invoice's price list's unit price.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Market;
using Solvorio.Sale;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Xunit;

namespace Solvorio.Tests.P014;

[Collection("Program")]
public class Job014_2Tests
{
    // A market invoice priced from a list at 1000 less 10%: the line of 1 costs 900 and the invoice is found again by the
    // factory; a good that the list does not hold is refused.
    [Fact]
    public Task Job014_2() => Job006_3Tests.WithUser(messages =>
    {
        Job014_1Tests.WithSale(receivable =>
        {
            var old = Param.GetParam("SaleDiscountAccountID");
            Param.SetParam("SaleDiscountAccountID", Job003_1Tests.Accounts("D" + Guid.NewGuid().ToString("N")[..6]).debit.ID.ToString());
            try
            {
                Sell(messages);
            }
            finally
            {
                Param.SetParam("SaleDiscountAccountID", old);
            }
        });
        return Task.CompletedTask;
    });

    static void Sell(List<string> messages)
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var list = Job006_3Tests.NewList("L" + tag);
        Assert.True(CSalePrice.SaveItemsAsync(new List<CSalePriceItem> { Job006_3Tests.Item(list, good, "1400/01/01", 1000, EDiscountType.Percent, 10) },
            new List<CSalePriceItem>()).GetAwaiter().GetResult());

        var doc = (CInvoice)CMarketMgr.SaleDocFactory.NewInvoice();
        doc.Customer = customer;
        doc.SalePrice = list;
        var item = (CSaleDocItem)doc.NewItem(good.ID, null);
        doc.AddItem(item);
        doc.Save();

        Assert.Equal(1000, item.UnitAmount);
        var found = (CInvoice)CMarketMgr.SaleDocFactory.GetInvoice(doc.ID);
        Assert.Equal(900, found.PayableAmount);
        var other = Job014_1Tests.Good("X" + tag);
        Assert.Throws<Exception>(() => doc.NewItem(other.ID, null));
    }
}
