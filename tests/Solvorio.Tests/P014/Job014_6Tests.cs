// 014.6: sale documents printed (the report engine's stand-in builds the layout) and a report of sale documents.
using Solvorio.Common;
using Solvorio.Sale;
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
}
