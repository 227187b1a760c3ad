// 012.4: print purchase documents; purchase reports, charts and reviews: an invoice printed with its lines, listed as
// unpaid, counted in its month's chart and in its vendor's review.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Purchase;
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
}
