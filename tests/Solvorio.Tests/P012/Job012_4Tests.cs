// 012.4: print purchase documents; purchase reports, charts and reviews: an invoice printed with its lines, listed as
// unpaid, counted in its month's chart and in its vendor's review.
using System.Text.Json;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.SibGood;
using Solvorio.Tests.P008;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P012;

[Collection("Program")]
public class Job012_4Tests
{
    [Fact]
    public void Job012_4() => Job012_1Tests.WithPurchase(setup =>
    {
        var invoice = Job012_1Tests.NewDoc<CPurchaseInvoice>(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType, setup, 2, 1500);
        invoice.Save();
        invoice.UpToConfirm();
        var mgr = CPurchaseMgr.Instance();

        var print = mgr.RptPrintPurchaseDocs(new[] { invoice.ID });
        Assert.Equal(invoice.Items.Single().ID, Assert.Single(((System.Collections.IEnumerable)print.DataSource).Cast<CPurchaseDocItem>()).ID);

        var date = invoice.DocDate;
        var unpaid = mgr.RptUnpaiedPurchaseDoc(date, date, "", "Vendor.ID=" + setup.Vendor.ID, "", -1, "", "", false, "unpaid");
        dynamic row = Assert.Single((System.Collections.IEnumerable)unpaid.DataSource);
        Assert.Equal(invoice.DocNo, (int)row.DocNo);
        Assert.Equal(3000, (double)row.Remained);

        var year = CFYear.Get(date);
        var chart = CPurchaseChart.GetPurchaseByMonth(new ViewModel { ["report"] = new ViewModel
        {
            ["title"] = "month", ["type"] = "Purchase", ["chartAccording"] = "Amount",
            ["fyearCondition"] = "{0}.ID=" + year.ID, ["condition"] = "customer.ID=" + setup.Vendor.ID,
        } }, new DBSession(true));
        var month = Assert.Single(chart.ChartDataList).Items.Single(i => i.Values[0] != 0);
        Assert.Equal(3000, month.Values[0]);

        var review = CPurchaseMgr.PurchaseDocTypeFactory.ConfigReview("Vendor", null);
        var rows = ((CPurchaseDocTypeFactory)CPurchaseMgr.PurchaseDocTypeFactory).GetVendorReviewDataAsync(new Dictionary<string, object>
        {
            ["nodeCnd"] = "", ["docCnd"] = "cu.ID=" + setup.Vendor.ID, ["withReject"] = true, ["withTurn"] = true, ["remained"] = false,
            ["detail"] = review.Details.Single(d => d.Name == "Good"),
        }).Result;
        dynamic good = Assert.Single(rows);
        Assert.Equal(2, (double)good.Qty);
        Assert.Equal(3000, (double)good.Amount);
    });

    // The purchases by good group, by vendor: a row a vendor and group, with the vendor's address (its city before it
    // where it has one) and the group's amount.
    [Fact]
    public void Job012_4_GoodGroupByVendor() => Job012_1Tests.WithPurchase(setup =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var group = CPurchaseMgr.GoodFactory.NewNode(null);
        group.Name = "GG" + tag;
        group.Save();
        var leaf = CPurchaseMgr.GoodFactory.NewLeaf(group);
        var good = (CSibGood)leaf.BizRef;
        good.Name = "G" + tag;
        good.Unit = setup.Good.Unit;
        good.Save();
        ((CPersistable)leaf).Save();
        Job012_1Tests.Setup Vendor(string name, string city)
        {
            var vendor = Job021_1Tests.NewPerson(CPersonMgr.VendorFactory, name + tag);
            vendor.BizRef.City = city;
            vendor.BizRef.Address = "St " + name;
            vendor.BizRef.SubSb.AddAccount(setup.Payable);
            vendor.Save();
            return setup with { Vendor = vendor.BizRef, Good = good };
        }
        var type = CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType;
        Job012_1Tests.NewDoc<CPurchaseInvoice>(type, Vendor("A", "Tabriz"), 2, 70).Save();
        Job012_1Tests.NewDoc<CPurchaseInvoice>(type, Vendor("B", null), 1, 50).Save();

        var report = CPurchaseMgr.Instance().RptPurchaseGoodGroup("good.ID=" + good.ID, "", "", "", "", "", "", "", "", "", "", "");
        var rows = ((System.Collections.IEnumerable)report.DataSource).Cast<object>().Select(r => string.Join("|",
            new[] { "VendorName", "FullAddress", "GoodNodeName", "Amount" }.Select(n => r.GetType().GetProperty(n).GetValue(r))));
        Assert.Equal(new[] { $"A{tag}|Tabriz - St A|GG{tag}|140", $"B{tag}|St B|GG{tag}|50" }, rows);
    });

    // Purchase orders against goods received: an order of 4 whose goods receipt, copied from it into a stock that keeps
    // the good, takes 3 gives the order's row, 4 ordered, 3 received and none invoiced.
    [Fact]
    public void Job012_4_OrderGoodIn() => Job012_1Tests.WithPurchase(setup =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var group = CInventoryMgr.GoodFactory.NewNode(null);
        group.Name = "GG" + tag;
        group.Stocks.Add(stock);
        group.Save();
        var leaf = CInventoryMgr.GoodFactory.NewLeaf(group);
        leaf.BizRef = setup.Good;
        leaf.Save();
        var order = Job012_1Tests.NewDoc<CPurchaseOrder>(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType, setup, 4, 100);
        order.Save();
        var receipt = CInvDoc.New(EInvDocType.GoodIn, stock);
        receipt.InvDocKind = Job008_1Tests.Kind(EInvDocType.GoodIn, tag);
        CInventoryMgr.CopyGoodDoc(CPersistable.GetX<CPurchaseOrder>(order.ID), receipt);
        receipt.Items.Single().InputQty = 3;
        receipt.Items.Single().calcQty();
        receipt.Save();

        var report = CPurchaseMgr.Instance().RptOrderGoodIn("{0}.id=" + order.ID, false, "", "orders", 0);
        var row = Assert.Single(JsonSerializer.SerializeToElement(report.DataSource).EnumerateArray());
        Assert.Equal((order.ID, 4.0, 3.0, 0.0), (row.GetProperty("DocID").GetInt32(), row.GetProperty("Ordered").GetDouble(),
            row.GetProperty("GoodIn").GetDouble(), row.GetProperty("Invoiced").GetDouble()));
    });

    // An order that no request precedes still shows its good's code, name and unit in its row.
    [Fact]
    public void Job012_4_OrderGoodInGoods() => Job012_1Tests.WithPurchase(setup =>
    {
        var order = Job012_1Tests.NewDoc<CPurchaseOrder>(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType, setup, 4, 100);
        order.Save();
        var report = CPurchaseMgr.Instance().RptOrderGoodIn("{0}.id=" + order.ID, false, "", "orders", 0);
        var row = Assert.Single(JsonSerializer.SerializeToElement(report.DataSource).EnumerateArray());
        Assert.Equal((setup.Good.Code.ToString(), setup.Good.Name, setup.Good.Unit.Name), (row.GetProperty("GoodCode").GetString(),
            row.GetProperty("GoodName").GetString(), row.GetProperty("GoodUnit").GetString()));
    });

    // The orders' status by number alone: a number range with no dates keeps only the orders in it.
    [Fact]
    public void Job012_4_OrdersStatusByNumber() => Job012_1Tests.WithPurchase(setup =>
    {
        var type = CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType;
        var first = Job012_1Tests.NewDoc<CPurchaseOrder>(type, setup, 4, 100);
        first.Save();
        Job012_1Tests.NewDoc<CPurchaseOrder>(type, setup, 5, 100).Save();
        var report = CPurchaseMgr.Instance().RptSomOrdersStatus("", "", first.DocNo.ToString(), first.DocNo.ToString(),
            "o.Vendor.ID=" + setup.Vendor.ID, "", true, false, false);
        Assert.Equal(first.DocNo, Assert.Single(((System.Collections.IEnumerable)report.DataSource).Cast<CRptOrderStatus>()).OrderNo);
    });
}
