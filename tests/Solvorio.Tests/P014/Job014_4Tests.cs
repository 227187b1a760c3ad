// 014.4: a sale document copied into another: a sale order's lines become an invoice that refers to the order; the goods
// sold on invoices expanded by their bills of material into their parts, and issued out of a stock.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Solvorio.Tests.P008;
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

    // A product of 2 flour and 0.5 sugar sold 4 on a confirmed invoice: its bill of materials expands into 8 flour and
    // 2 sugar; the goods sold, issued out of the stock that held 10 of the product, leave 6; in the raw-material mode the
    // parts are issued, on the invoice's date, by the bill in force on that date.
    [Fact]
    public void Job014_4_GoodOut() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var product = Job008_1Tests.Good(stock, "P" + tag);
        var flour = Job008_1Tests.Good(stock, "F" + tag);
        var sugar = Job008_1Tests.Good(stock, "S" + tag);
        ((ISaleGood)product).SaleAccount = Job003_1Tests.Accounts("S" + tag).credit;
        ((CPersistable)product).Save();
        var today = CalrenorDateTime.ShamsiToday();
        var bom = new List<CBOM> { Job006_2Tests.Part(product, flour, 2), Job006_2Tests.Part(product, sugar, 0.5) };
        bom.ForEach(b => b.EffectiveDate = today);
        Assert.True(CBOM.SaveItems(bom, new List<CBOM>()));
        var bomItem = new CBOMItem { BOM = bom[0], Good = product };
        bomItem.Save();
        new CBOMItemDetail { BOMItem = bomItem }.Save();
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, Job008_1Tests.Kind(EInvDocType.GoodIn, tag), product, 10).UpToQtyConfirm();

        var type = CSaleMgr.SaleDocTypeFactory.InvoiceType;
        var invoice = Job014_1Tests.Doc(type, Job014_1Tests.Customer(tag), product, 4, 25);
        CKernelMgr.Instance().UpToConfirm(invoice, true);

        var ofProduct = Condition.MakeNumeric("{0}", product.ID);
        var parts = CSaleMgr.Instance().GetUsedBomItem(today, today, type, "", ofProduct, "", false);
        Assert.Equal(8, parts.Single(p => p.GoodID == flour.ID).Qty);
        Assert.Equal(2, parts.Single(p => p.GoodID == sugar.ID).Qty);

        var sold = CSaleMgr.Instance().GetUsedBomItem(today, today, type, "", ofProduct, "", true);
        Assert.Equal(4, Assert.Single(sold).Qty);
        var issue = CSaleMgr.Instance().ExportSaleDocGoodOut(today, today, Job008_1Tests.Kind(EInvDocType.GoodOut, tag), sold, stock, true,
            new List<IGood> { product }, "", null);
        issue.UpToQtyConfirm();
        Assert.Equal(product.ID, Assert.Single(CPersistable.GetX<CInvDoc>(issue.ID).Items).Good.ID);
        Assert.Equal(6, Job008_1Tests.Supply(product, stock));

        var partsOut = CSaleMgr.Instance().ExportSaleDocGoodOut(today, today, Job008_1Tests.Kind(EInvDocType.GoodOut, tag), parts, stock, false,
            new List<IGood> { flour, sugar }, "", null);
        Assert.Equal(today, partsOut.DocDate);
        Assert.Equal(new[] { (flour.ID, 8.0), (sugar.ID, 2.0) },
            CPersistable.GetX<CInvDoc>(partsOut.ID).Items.Select(i => (i.Good.ID, i.Qty)).OrderBy(i => i.ID == sugar.ID));
    });

    // A product sold today whose bill took effect before another good's: its parts are issued on the invoice's date.
    [Fact]
    public void Job014_4_GoodOutOlderBill() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var product = Job008_1Tests.Good(stock, "P" + tag);
        var flour = Job008_1Tests.Good(stock, "F" + tag);
        var other = Job008_1Tests.Good(stock, "O" + tag);
        ((ISaleGood)product).SaleAccount = Job003_1Tests.Accounts("S" + tag).credit;
        ((CPersistable)product).Save();
        var today = CalrenorDateTime.ShamsiToday();
        var bom = new List<CBOM> { Job006_2Tests.Part(product, flour, 2), Job006_2Tests.Part(other, flour, 1) };
        (bom[0].EffectiveDate, bom[1].EffectiveDate) = ("1400/01/01", today);
        Assert.True(CBOM.SaveItems(bom, new List<CBOM>()));
        var bomItem = new CBOMItem { BOM = bom[0], Good = product };
        bomItem.Save();
        new CBOMItemDetail { BOMItem = bomItem }.Save();

        var type = CSaleMgr.SaleDocTypeFactory.InvoiceType;
        CKernelMgr.Instance().UpToConfirm(Job014_1Tests.Doc(type, Job014_1Tests.Customer(tag), product, 4, 25), true);
        var parts = CSaleMgr.Instance().GetUsedBomItem(today, today, type, "", Condition.MakeNumeric("{0}", product.ID), "", false);
        var partsOut = CSaleMgr.Instance().ExportSaleDocGoodOut(today, today, Job008_1Tests.Kind(EInvDocType.GoodOut, tag), parts, stock, false,
            new List<IGood> { flour }, "", null);
        var issued = Assert.Single(CPersistable.GetX<CInvDoc>(partsOut.ID).Items);
        Assert.Equal((today, flour.ID, 8.0), (partsOut.DocDate, issued.Good.ID, issued.Qty));
    });

    // Goods out for a range with no invoice: the voucher, with no invoice date to take, is refused for its missing date.
    [Fact]
    public void Job014_4_GoodOutNoInvoice() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        Assert.Throws<InvalidDocDateException>(() => CSaleMgr.Instance().ExportSaleDocGoodOut("1390/01/01", "1390/01/02",
            Job008_1Tests.Kind(EInvDocType.GoodOut, tag), new List<UsedBomItem>(), stock, true, new List<IGood>(), "", null));
    });
}
