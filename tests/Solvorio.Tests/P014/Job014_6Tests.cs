// 014.6: sale documents printed (the report engine's stand-in builds the layout) and a report of sale documents.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P014;

[Collection("Program")]
public class Job014_6Tests
{
    // An invoice printed gives a report over its lines; the invoices report of the day lists it.
    [Fact]
    public void Job014_6() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var invoice = Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, customer, good, 2, 70);

        var print = CSaleMgr.Instance().RptPrintSaleDocs(new List<int> { invoice.ID });
        Assert.NotNull(print);
        var today = CalrenorDateTime.ShamsiToday();
        var report = CSaleMgr.Instance().RptSaleDocs(CSaleMgr.SaleDocTypeFactory.InvoiceType, today, today, "", "",
            Condition.MakeNumeric("d.Customer.ID", customer.ID), customer.Name, 0, "");
        Assert.NotNull(report);
        Assert.Contains(((System.Collections.IEnumerable)report.DataSource).Cast<object>(), row => row.ToString() != null);
    });

    // The sales by good group, by customer: a row a customer and group, with the customer's address (its city before it
    // where it has one) and the group's amount.
    [Fact]
    public void Job014_6_GoodGroupByCustomer() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var group = CSaleMgr.GoodFactory.NewNode(null);
        group.Name = "GG" + tag;
        group.Save();
        var good = Job014_1Tests.Good(tag, group: group);
        IPerson Customer(string name, string city)
        {
            var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, name + tag);
            leaf.BizRef.City = city;
            leaf.BizRef.Address = "St " + name;
            leaf.Save();
            return leaf.BizRef;
        }
        Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, Customer("A", "Tabriz"), good, 2, 70);
        Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, Customer("B", null), good, 1, 50);

        var rows = CSaleMgr.Instance().RptSaleGoodGroupData("good.ID=" + good.ID, "", "", "", "", "", "", 1, int.MaxValue)
            .Cast<object>().Select(r => string.Join("|", new[] { "CustomerName", "FullAddress", "GoodNodeName", "Amount" }.Select(n => r.GetType().GetProperty(n).GetValue(r))));
        Assert.Equal(new[] { $"A{tag}|Tabriz - St A|GG{tag}|140", $"B{tag}|St B|GG{tag}|50" }, rows);
    });

    // The customer review with returns: an invoice of 2 at 70 less a return of 1 at 70 comes to 70, and 70 is owed.
    [Fact]
    public void Job014_6_CustomerReviewWithReturns() => Job014_1Tests.WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var types = CSaleMgr.SaleDocTypeFactory;
        Job014_1Tests.Doc(types.InvoiceType, customer, good, 2, 70);
        Job014_1Tests.Doc(types.RejectInvoiceType, customer, good, 1, 70);

        var rows = ((CSaleDocTypeFactory)types).GetCustomerReviewDataAsync(new Dictionary<string, object>
        {
            ["nodeCnd"] = "", ["docCnd"] = "cu.ID=" + customer.ID, ["withReject"] = true, ["withTurn"] = true, ["remained"] = false,
        }).Result;
        dynamic row = rows.Single(r => r.Name == customer.Name);
        Assert.Equal((70.0, 70.0), ((double)row.Amount, (double)row.Remain));
    });

    // The goods sold report with returns, in the gold pattern: an invoice's making and benefit of 300 and 200 less a
    // return's 100 and 50 come to 200 and 150, summed and on the lines.
    [Fact]
    public void Job014_6_GoldReportWithReturns() => Job014_1Tests.WithSale(receivable =>
    {
        var old = Param.GetParam("TaxGovDocPatterns");
        Param.SetParam("TaxGovDocPatterns", "1," + (int)ETaxGovDocInp.Gold);
        try
        {
            var tag = Guid.NewGuid().ToString("N")[..8];
            var customer = Job014_1Tests.Customer(tag);
            var good = Job014_1Tests.Good(tag);
            var types = CSaleMgr.SaleDocTypeFactory;
            Job014_1Tests.Doc(types.InvoiceType, customer, good, 2, 70, d => (d.Items.Single().MakingAmount, d.Items.Single().BenefitAmount) = (300, 200));
            Job014_1Tests.Doc(types.RejectInvoiceType, customer, good, 1, 70, d => (d.Items.Single().MakingAmount, d.Items.Single().BenefitAmount) = (100, 50));
            IList<CRptSale> report(bool summary) => CSaleMgr.Instance().GetRptCustomerDetailSaleData(types.InvoiceType,
                "{0}.SaleDoc.Customer.ID=" + customer.ID, summary, false, false, false, false, false, true);
            var sum = Assert.Single(report(true));
            Assert.Equal((200.0, 150.0), (sum.MakingAmount, sum.BenefitAmount));
            var lines = report(false);
            Assert.Equal((200.0, 150.0), (lines.Sum(r => r.MakingAmount), lines.Sum(r => r.BenefitAmount)));
        }
        finally
        {
            Param.SetParam("TaxGovDocPatterns", old);
        }
    });
}
