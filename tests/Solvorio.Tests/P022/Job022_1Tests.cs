// 022.1: a distribution waybill (Bijak): its sale orders become invoices, it is sent, closing, and undone back to draft.
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tests.P002;
using Solvorio.Tests.P003;
using Solvorio.Tests.P008;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P022;

[Collection("Program")]
public class Job022_1Tests
{
    // Runs test with the settings distribution needs (packings on, no secondary unit), the sale's receivable, sale and
    // return accounts, and the manager started.
    internal static void WithDistrib(Dictionary<string, string> values, Action test)
    {
        values["UsePacking"] = "1";
        values["UseSecondaryUnit"] = "0";
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (receivable, sale) = Job003_1Tests.Accounts("R" + tag);
        values["AccResiveAbleID"] = receivable.ID.ToString();
        values["SaleAccountID"] = sale.ID.ToString();
        values["SaleRejectAccountID"] = sale.ID.ToString();
        Job002_3Tests.WithParams(values, () =>
        {
            CDistribMgr.Instance();
            test();
        });
    }

    internal static IPerson Person(string name)
    {
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, name);
        leaf.Save();
        return leaf.BizRef;
    }

    // A saved waybill of the distributor.
    internal static CBijak NewBijak(string tag)
    {
        var bijak = CBijak.New();
        bijak.Distributor = Person("D" + tag);
        bijak.Comments = tag;
        bijak.Save();
        return bijak;
    }

    // A sale document of the type for the customer with one line of qty at 100 (with packings on, entered as a count).
    internal static T SaleDoc<T>(Type type, IPerson customer, IInvGood good, double qty) where T : CAbstractSaleDoc
    {
        var doc = (T)CAbstractSaleDoc.NewSaleDoc(type);
        doc.Customer = customer;
        var item = doc.NewItem();
        item.Good = good;
        item.Unit = good.Unit;
        item.PackCount = qty;
        item.calcQty();
        item.UnitAmount = 100;
        doc.Items.Add(item);
        doc.CalcTotalTaxAmount();
        return doc;
    }

    // The waybill's confirmed order becomes its invoice (once); sent, the invoice is confirmed; closing, then undone: the waybill
    // and its invoice are drafts again.
    [Fact]
    public void Job022_1() => WithDistrib(new Dictionary<string, string>(), () =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var good = Job008_1Tests.Good(Job008_1Tests.Stock(tag), tag);
        var bijak = NewBijak(tag);
        var customer = Person("C" + tag);
        var order = SaleDoc<CDistribSaleOrder>(CSaleMgr.SaleDocTypeFactory.SaleOrderType, customer, good, 5);
        order.Bijak = bijak;
        order.Save();
        order.UpToConfirm();
        Assert.Equal(1, bijak.SaleOrdersWithoutInvoiceCount);

        var dbs = new DBSession();
        bijak = CPersistable.Get<CBijak>(dbs, bijak.ID);
        bijak.CreateInvoices(dbs);
        bijak.CreateInvoices(dbs);
        dbs.Commit();
        bijak = CBijak.GetXX(bijak.ID);
        var invoice = Assert.Single(bijak.Invoices);
        Assert.Equal(order.ID, invoice.RefSaleOrder.ID);
        Assert.Equal(500, invoice.PersistPayableAmount);
        Assert.Equal(0, bijak.SaleOrdersWithoutInvoiceCount);

        dbs = new DBSession();
        bijak = CPersistable.Get<CBijak>(dbs, bijak.ID);
        bijak.Send(dbs);
        dbs.Commit();
        bijak = CBijak.GetXX(bijak.ID);
        Assert.Equal(EBijakStatus.Confirm, bijak.BijakStatus);
        Assert.Equal(EDocStatus.Confirm, Assert.Single(bijak.Invoices).DocStatus);

        bijak.Closing();
        bijak = CBijak.GetXX(bijak.ID);
        Assert.Equal(EBijakStatus.Closing, bijak.BijakStatus);
        bijak.UndoOperation();
        bijak = CBijak.GetXX(bijak.ID);
        Assert.Equal(EBijakStatus.Draft, bijak.BijakStatus);
        Assert.Equal(EDocStatus.Draft, Assert.Single(bijak.Invoices).DocStatus);
    });
}
