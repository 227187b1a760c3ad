// 014.3: charges and discounts on an invoice, what the customer still owes on it, and a bond taken on a sale order.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Tests.P003;
using Xunit;

namespace Solvorio.Tests.P014;

[Collection("Program")]
public class Job014_3Tests
{
    // An invoice of 400 with a fixed charge of 50 and a discount of 30 (a lowering add-on) is payable 420 and listed
    // as owing 420; a bond of 1000 on a sale order is kept with it.
    [Fact]
    public void Job014_3() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (charges, sales) = Job003_1Tests.Accounts("A" + tag);
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag, sales);
        CApxRef Apx(string title, double amount, bool negative)
        {
            var apx = CApxRef.NewApxRef();
            apx.Title = title + tag;
            apx.Amount = amount;
            apx.IsNegative = negative;
            apx.Account = charges;
            apx.Save();
            return apx;
        }
        var charge = Apx("F", 50, false);
        var discount = Apx("D", 30, true);

        var invoice = Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, customer, good, 2, 200, d =>
        {
            d.AddApx(charge);
            d.AddApx(discount);
        });
        Assert.Equal(420, invoice.PayableAmount);
        var owed = Assert.Single(CSaleMgr.Instance().GetPriceRemained<CInvoice>(Condition.MakeNumeric("{0}.ID", invoice.ID)));
        Assert.Equal(420, owed.Remained);
        Assert.Equal(customer.ID, owed.CustomerID);

        var order = (CSaleOrder)Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.SaleOrderType, customer, good, 1, 100);
        var bond = order.NewBond();
        bond.Amount = 1000;
        bond.BondNo = "B" + tag;
        bond.Date = CalrenorDateTime.ShamsiToday();
        bond.Usage = new CBondUsage { Title = "U" + tag };
        bond.Usage.Save();
        bond.Bank = "K" + tag;
        bond.Save();
        Assert.Equal(1000, Assert.Single(order.GetBonds()).Amount);
    });
}
