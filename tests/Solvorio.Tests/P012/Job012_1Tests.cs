// 012.1: purchase orders, invoices and return invoices: made by the purchase manager's factory for a vendor and a good
// of the purchase goods tree, saved with their ledger lines, confirmed; a return made from the invoice.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.SibGood;
using Solvorio.Tests.P002;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P012;

[Collection("Program")]
public class Job012_1Tests
{
    internal record Setup(IPerson Vendor, CSibGood Good, CAccount Payable, CAccount Purchase, CAccount Reject, CAccount Discount);

    // Signed in with today's year open; a vendor, a good of the purchase goods tree and the purchase accounts, set as
    // the settings while test runs.
    internal static void WithPurchase(Action<Setup> test)
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        CPurchaseMgr.Instance();
        var ledger = Job003_1Tests.Ledger("PL" + tag);
        CAccount Leaf(string name, bool subSb)
        {
            var account = CKernelMgr.AccountFactory.NewLeaf(ledger);
            account.Name = name + tag;
            account.HasSubSb = subSb;
            account.Save();
            return account;
        }
        var setup = new Setup(null, null, Leaf("Pay", true), Leaf("Buy", false), Leaf("Ret", false), Leaf("Off", false));
        var vendorLeaf = Job021_1Tests.NewPerson(CPersonMgr.VendorFactory, "V" + tag);
        vendorLeaf.BizRef.SubSb.AddAccount(setup.Payable);
        vendorLeaf.Save();
        var goodLeaf = CPurchaseMgr.GoodFactory.NewLeaf(null);
        var good = (CSibGood)goodLeaf.BizRef;
        good.Name = "G" + tag;
        good.Unit = Job006_1Tests.Unit("U" + tag);
        good.Save();
        ((CPersistable)goodLeaf).Save();
        Job002_3Tests.WithParams(new Dictionary<string, string>
        {
            ["AccPayAbleID"] = setup.Payable.ID.ToString(), ["PurchaseAccountID"] = setup.Purchase.ID.ToString(),
            ["PurchaseRejectAccountID"] = setup.Reject.ID.ToString(), ["PurchaseDiscountAccountID"] = setup.Discount.ID.ToString(),
        }, () => test(setup with { Vendor = vendorLeaf.BizRef, Good = good }));
    }

    internal static T NewDoc<T>(Type type, Setup setup, double qty, double unitAmount) where T : CAbstractPurchaseDoc
    {
        var doc = (T)CAbstractPurchaseDoc.NewPurchaseDoc(type);
        doc.Vendor = setup.Vendor;
        doc.SaleInvoiceNo = "S" + doc.DocNo;
        doc.SaleInvoiceDate = doc.DocDate;
        var item = doc.NewItem();
        item.Good = setup.Good;
        item.Unit = setup.Good.Unit;
        item.InputQty = qty;
        item.UnitAmount = unitAmount;
        item.calcQty();
        doc.Items.Add(item);
        return doc;
    }

    internal static double Sum(CFinDoc doc, CAccount account, bool credit)
        => CPersistable.GetX<CFinDoc>(doc.ID).GenLdItems.Where(l => l.Account.ID == account.ID).Sum(l => credit ? l.Credit : l.Debit);

    // An order is saved with no ledger lines; an invoice of 3 at 1000 less 100 owes the vendor 2900 and posts the
    // goods, the discount and the debt; confirmed, it stays so. Its return of one unit posts the other way round.
    [Fact]
    public void Job012_1() => WithPurchase(setup =>
    {
        var factory = CPurchaseMgr.PurchaseDocTypeFactory;
        var order = NewDoc<CPurchaseOrder>(factory.PurchaseOrderType, setup, 3, 1000);
        order.Save();
        Assert.Equal(3000, CPersistable.GetX<CPurchaseOrder>(order.ID).PersistPayableAmount);

        var invoice = NewDoc<CPurchaseInvoice>(factory.PurchaseInvoiceType, setup, 3, 1000);
        invoice.Discount = 100;
        invoice.Save();
        Assert.Equal(2900, Sum(invoice, setup.Payable, true));
        Assert.Equal(3000, Sum(invoice, setup.Purchase, false));
        Assert.Equal(100, Sum(invoice, setup.Discount, true));
        invoice.UpToConfirm();
        var saved = CPersistable.GetX<CPurchaseInvoice>(invoice.ID);
        Assert.Equal(EDocStatus.Confirm, saved.DocStatus);
        Assert.Equal(2900, saved.CreditPayable);
        Assert.Equal(setup.Vendor.ID, saved.Vendor.ID);

        var reject = CPurchaseRejectInvoice.New(saved);
        Assert.Equal(invoice.GenericDoc.ID, reject.RefDoc.ID);
        var line = Assert.Single(reject.Items);
        line.InputQty = 1;
        line.calcQty();
        reject.Discount = 0;
        reject.SaleInvoiceNo = "R" + reject.DocNo;
        reject.SaleInvoiceDate = reject.DocDate;
        reject.Save();
        Assert.Equal(1000, Sum(reject, setup.Payable, false));
        Assert.Equal(1000, Sum(reject, setup.Reject, true));
    });

    // A document needs a vendor and priced lines; a purchase invoice of the official kind needs the vendor's invoice
    // number; nothing is saved when one is missing.
    [Fact]
    public void Job012_1_Validation() => WithPurchase(setup =>
    {
        var type = CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType;
        var noVendor = NewDoc<CPurchaseInvoice>(type, setup, 1, 10);
        noVendor.Vendor = null;
        Assert.ThrowsAny<Exception>(() => noVendor.Save());
        var noPrice = NewDoc<CPurchaseInvoice>(type, setup, 1, 0);
        Assert.ThrowsAny<Exception>(() => noPrice.Save());
        var noVendorNo = NewDoc<CPurchaseInvoice>(type, setup, 1, 10);
        noVendorNo.SaleInvoiceNo = null;
        Assert.ThrowsAny<Exception>(() => noVendorNo.Save());
        Assert.True(noVendorNo.IsNew);
    });

    // A line posts to its good's purchase account, else to the nearest group's above it, else (imported) to the import
    // account, else to the default; a return line to the return accounts, falling back to the purchase ones.
    [Fact]
    public void Job012_1_GoodAccount() => WithPurchase(setup =>
    {
        var mgr = CPurchaseMgr.Instance();
        var s = new DBSession(true).Session;
        Assert.Equal(setup.Purchase.ID, mgr.GetPurchaseAcconutFor(s, setup.Good, false).ID);
        Assert.Equal(setup.Reject.ID, mgr.GetPurchaseRejectAcconutFor(s, setup.Good, false).ID);

        var group = (IPurchaseGoodNode)CPurchaseMgr.GoodFactory.NewNode(null);
        group.Name = "Group " + Guid.NewGuid().ToString("N")[..6];
        group.PurchaseAccount = setup.Discount;
        ((CPersistable)group).Save();
        var leaf = CPurchaseMgr.GoodFactory.NewLeaf(group);
        var good = (CSibGood)leaf.BizRef;
        good.Name = "GG" + group.Name;
        good.Unit = setup.Good.Unit;
        good.Save();
        ((CPersistable)leaf).Save();
        s = new DBSession(true).Session;
        Assert.Equal(setup.Discount.ID, mgr.GetPurchaseAcconutFor(s, good, true).ID);
        Assert.Equal(setup.Reject.ID, mgr.GetPurchaseRejectAcconutFor(s, good, true).ID);
        good.PurchaseAccount = setup.Payable;
        Assert.Equal(setup.Payable.ID, mgr.GetPurchaseAcconutFor(s, good, true).ID);
    });
}
