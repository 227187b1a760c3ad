// 014.1: sale documents: an invoice issued and posted, a return invoice of it, a sale order, a proforma, a delivery sheet
// and a delivery permit, each made by the sale manager's type factory and saved.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P014;

[Collection("Program")]
public class Job014_1Tests
{
    // Signed in with today's year open, a receivable account kept by sub-ledger set for the test and put back after.
    internal static void WithSale(Action<CAccount> test)
    {
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        CSaleMgr.Instance();
        var (receivable, _) = Job003_1Tests.Accounts("R" + Guid.NewGuid().ToString("N")[..6]);
        receivable.HasSubSb = true;
        receivable.Save();
        var old = CKernelMgr.Instance().ReciveableAccountID;
        CKernelMgr.Instance().ReciveableAccount = receivable;
        try
        {
            test(receivable);
        }
        finally
        {
            CKernelMgr.Instance().ReciveableAccountID = old;
        }
    }

    // A customer (a person leaf under the customer role) with its sub-ledger.
    internal static IPerson Customer(string tag)
    {
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, "C" + tag);
        leaf.Save();
        return (IPerson)leaf.BizRef;
    }

    // A good of the sale's goods tree (under the group given) whose sales post to the account given (by default a new one).
    internal static ISaleGood Good(string tag, CAccount saleAccount = null, object group = null)
    {
        saleAccount ??= Job003_1Tests.Accounts("S" + tag).credit;
        var leaf = CSaleMgr.GoodFactory.NewLeaf(group);
        var good = (ISaleGood)leaf.BizRef;
        good.Name = "G" + tag;
        good.Unit = Job006_1Tests.Unit("U" + tag);
        good.SaleAccount = saleAccount;
        good.SaleRejectAccount = saleAccount;
        ((CPersistable)good).Save();
        leaf.Save();
        return good;
    }

    // A new document of the type with one line of qty at unitAmount, saved.
    internal static CAbstractSaleDoc Doc(Type type, IPerson customer, IGood good, double qty, double unitAmount, Action<CAbstractSaleDoc> fill = null)
    {
        var doc = CAbstractSaleDoc.NewSaleDoc(type);
        doc.Customer = customer;
        AddRow(doc, good, qty, unitAmount);
        fill?.Invoke(doc);
        doc.Save();
        return doc;
    }

    static void AddRow(CAbstractSaleDoc doc, IGood good, double qty, double unitAmount)
    {
        var item = doc.NewItem();
        item.Good = good;
        item.Unit = good.Unit;
        item.InputQty = qty;
        item.calcQty();
        item.UnitAmount = unitAmount;
        doc.AddItem(item);
    }

    // An invoice of 3 at 200 confirmed: the customer's sub-ledger owes 600 on the receivable account and the good's sale
    // account is credited 600. A return invoice of 1 credits the receivable with 200. Every other sale document saves
    // and reads back with its line.
    [Fact]
    public void Job014_1() => WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (_, sales) = Job003_1Tests.Accounts("S" + tag);
        var customer = Customer(tag);
        var good = Good(tag, sales);
        var types = CSaleMgr.SaleDocTypeFactory;

        var invoice = (CInvoice)Doc(types.InvoiceType, customer, good, 3, 200);
        Assert.Equal(600, invoice.PayableAmount);
        CKernelMgr.Instance().UpToConfirm(invoice, true);
        var posted = CPersistable.GetX<CInvoice>(invoice.ID);
        Assert.Equal(EDocStatus.Confirm, posted.DocStatus);
        Assert.Equal(600, posted.GenLdItems.Where(i => i.Account.ID == receivable.ID && i.SubSb.ID == customer.SubSb.ID).Sum(i => i.Debit));
        Assert.Equal(600, posted.GenLdItems.Where(i => i.Account.ID == sales.ID).Sum(i => i.Credit));

        var reject = Doc(types.RejectInvoiceType, customer, good, 1, 200);
        CKernelMgr.Instance().UpToConfirm(reject, true);
        Assert.Equal(200, CPersistable.GetX<CRejectInvoice>(reject.ID).GenLdItems.Where(i => i.Account.ID == receivable.ID).Sum(i => i.Credit));

        foreach (var type in new[] { types.SaleOrderType, types.ProformaType, types.DeliverySheetType, types.DeliveryPermitType })
        {
            var doc = Doc(type, customer, good, 2, 50);
            var found = (CAbstractSaleDoc)CPersistable.GetX(type, doc.ID);
            Assert.Equal(good.ID, Assert.Single(found.Items).Good.ID);
            Assert.Equal(100, found.PayableAmount);
        }
    });

    // Refused: an invoice without a customer or lines, and deleting a confirmed invoice; put back to draft, the invoice
    // drops its ledger lines and can then be deleted.
    [Fact]
    public void Job014_1_Refused() => WithSale(receivable =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Customer(tag);
        var good = Good(tag);
        var type = CSaleMgr.SaleDocTypeFactory.InvoiceType;
        var empty = CAbstractSaleDoc.NewSaleDoc(type);
        var refused = Assert.ThrowsAny<Exception>(() => empty.Save());
        Assert.Contains("مشتري وارد نشده است", refused.Message);
        Assert.Contains("اقلام وارد نشده است", refused.Message);

        var invoice = Doc(type, customer, good, 1, 100);
        CKernelMgr.Instance().UpToConfirm(invoice, true);
        var confirmed = CPersistable.GetX<CInvoice>(invoice.ID);
        Assert.ThrowsAny<Exception>(() => confirmed.Delete());
        Assert.NotEmpty(CPersistable.GetX<CInvoice>(invoice.ID).GenLdItems);

        confirmed.DownToDraft();
        var draft = CPersistable.GetX<CInvoice>(invoice.ID);
        Assert.Equal(EDocStatus.Draft, draft.DocStatus);
        draft.Delete();
        Assert.Null(CPersistable.Get<CInvoice>(invoice.ID));
    });

    // A delivery permit of an order of 5 whose good stands on two rows, 2 and 2, stays within the order and validates.
    [Fact]
    public void Job014_1_PermitRowsOfOneGood() => WithSale(_ =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Customer(tag);
        ((ICustomer)customer).CreditAmount = 1000000;
        ((CPersistable)customer).Save();
        var good = Good(tag);
        var types = CSaleMgr.SaleDocTypeFactory;
        var order = Doc(types.SaleOrderType, customer, good, 5, 10);
        var permit = Doc(types.DeliveryPermitType, customer, good, 2, 10, doc =>
        {
            doc.RefDocID = order.ID;
            AddRow(doc, good, 2, 10);
        });
        using var session = new DBSession(true);
        Assert.Null(permit.Validate(session));
    });
}
