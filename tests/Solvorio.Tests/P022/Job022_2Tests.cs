// 022.2: a waybill's trip: its goods issued out of the product stock, a return invoiced and received back, and the
// distributor's commission posted on what was collected.
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Tests.P003;
using Solvorio.Tests.P008;
using Xunit;

namespace Solvorio.Tests.P022;

[Collection("Program")]
public class Job022_2Tests
{
    // Ten received into the stock; a sent waybill's invoice of 5 issues 5 (supply 5); 2 come back on a return invoice
    // (listed with the waybill's returns) and are received again (supply 7), then with one more as waste into the waste
    // stock, here the same (supply 8); closed with 300 collected in cash, the waybill posts the distributor's 2% both ways.
    [Fact]
    public void Job022_2()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, Job008_1Tests.Kind(EInvDocType.GoodIn, tag), good, 10).UpToQtyConfirm();
        var (credit, debit) = Job003_1Tests.Accounts("D" + tag);
        var (cash, _) = Job003_1Tests.Accounts("K" + tag);
        var settings = new Dictionary<string, string>
        {
            ["DistribStock1ID"] = stock.ID.ToString(),
            ["DistribStock2ID"] = stock.ID.ToString(),
            ["DistribGoodOutKindID"] = Job008_1Tests.Kind(EInvDocType.GoodOut, tag + "o").ID.ToString(),
            ["DistribGoodIn1KindID"] = Job008_1Tests.Kind(EInvDocType.GoodIn, tag + "1").ID.ToString(),
            ["DistribGoodIn2KindID"] = Job008_1Tests.Kind(EInvDocType.GoodIn, tag + "2").ID.ToString(),
            ["DistributorCashPercentage"] = "2",
            ["DistributorChqPercentage"] = "0",
            ["DistributorCreditAccount"] = credit.ID.ToString(),
            ["DistributorDebitAccount"] = debit.ID.ToString(),
            ["CashAccount"] = cash.ID.ToString(),
        };
        Job022_1Tests.WithDistrib(settings, () =>
        {
            var bijak = Job022_1Tests.NewBijak(tag);
            var customer = Job022_1Tests.Person("C" + tag);
            var dbs = new DBSession();
            bijak = CPersistable.Get<CBijak>(dbs, bijak.ID);
            var invoice = Job022_1Tests.SaleDoc<CDistribInvoice>(CSaleMgr.SaleDocTypeFactory.InvoiceType, customer, good, 5);
            invoice.Save(dbs);
            bijak.AddInvoice(invoice);
            bijak.Send(dbs);
            bijak.CreateGoodOutInvDoc(dbs);
            dbs.Commit();
            Assert.Equal(5, Job008_1Tests.Supply(good, stock));

            dbs = new DBSession();
            bijak = CBijak.GetXX(bijak.ID);
            var back = new CRejectGoodItem { Good = good, Unit = good.Unit, RejectQty = 2, UnitAmount = 100 };
            bijak.CreateRejectInvoice(customer, new List<CRejectGoodItem> { back }, dbs);
            bijak.Save(dbs);
            dbs.Commit();
            dbs = new DBSession();
            bijak = CBijak.GetXX(bijak.ID);
            var returned = Assert.Single(bijak.GetRejectInvoices(dbs));
            Assert.Equal(200, returned.PersistPayableAmount);
            var rejectGoods = bijak.GetRejectGoods(dbs);
            var row = Assert.Single(rejectGoods);
            Assert.Equal(2, row.InitialRejectQty);
            row.GoodIn1 = 2;
            bijak.CreateGoodInInvDocs(rejectGoods, dbs);
            dbs.Commit();
            Assert.Equal(7, Job008_1Tests.Supply(good, stock));
            row.GoodIn2 = 1;
            dbs = new DBSession();
            bijak.CreateGoodInInvDocs(rejectGoods, dbs);
            dbs.Commit();
            Assert.Equal(8, Job008_1Tests.Supply(good, stock));

            var close = new CCloseBijakItem { Invoice = invoice };
            close.CashAmount = 300;
            close.Rcv.RefDoc = bijak.GenericDoc;
            close.Rcv.DocDate = bijak.DocDate;
            close.Rcv.DocNo = close.Rcv.GetNewDocNo();
            close.Rcv.Save();
            dbs = new DBSession();
            bijak = CPersistable.Get<CBijak>(dbs, bijak.ID);
            bijak.BijakStatus = EBijakStatus.Close;
            bijak.Save(dbs);
            dbs.Commit();
            var lines = CPersistable.GetX<CBijak>(bijak.ID).GenLdItems;
            Assert.Equal(6, lines.Where(l => l.Account.ID == credit.ID).Sum(l => l.Credit));
            Assert.Equal(6, lines.Where(l => l.Account.ID == debit.ID).Sum(l => l.Debit));
        });
    }
}
