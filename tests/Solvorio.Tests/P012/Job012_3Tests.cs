// 012.3: copy purchase documents (an order with an add-on into an invoice), merge two vendors, send an SMS through the
// messenger's gateway (the SMS.IR replacement in stubs/).
using IPE.SmsIrClient;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Tests.P002;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P012;

[Collection("Program")]
public class Job012_3Tests
{
    // An order of 3 at 1000 with a fixed add-on of 50 copied into an invoice: the invoice refers to the order and has the
    // line and the add-on once, so it owes 3050.
    [Fact]
    public void Job012_3() => Job012_1Tests.WithPurchase(setup =>
    {
        var apxRef = CPurchaseApxRef.NewApxRef();
        apxRef.Title = "Freight " + Guid.NewGuid().ToString("N")[..6];
        apxRef.Amount = 50;
        apxRef.Account = setup.Purchase;
        apxRef.Save();
        var factory = CPurchaseMgr.PurchaseDocTypeFactory;
        var order = Job012_1Tests.NewDoc<CPurchaseOrder>(factory.PurchaseOrderType, setup, 3, 1000);
        order.AddApx(apxRef);
        order.Save();
        order.UpToConfirm();

        var invoice = (CPurchaseInvoice)CPurchaseMgr.CopyGoodDoc(CPersistable.GetX<CPurchaseOrder>(order.ID), factory.PurchaseInvoiceType);
        Assert.Equal(order.GenericDoc.ID, invoice.RefDoc.ID);
        Assert.Equal(setup.Vendor.ID, invoice.Vendor.ID);
        Assert.Equal(3000, Assert.Single(invoice.Items).PureAmount);
        Assert.Equal(50, Assert.Single(invoice.Apxes).Amount);
        invoice.SaleInvoiceNo = "C" + invoice.DocNo;
        invoice.SaleInvoiceDate = invoice.DocDate;
        invoice.Save();
        Assert.Equal(3050, CPersistable.GetX<CPurchaseInvoice>(invoice.ID).PersistPayableAmount);
        Assert.Equal(3050, Job012_1Tests.Sum(invoice, setup.Payable, true));
    });

    // A vendor merged into another of the same sub-ledger: the first one's invoices are the second one's, whose leaf alone
    // stays, and the user is told.
    [Fact]
    public void Job012_3_MergeVendors() => Job012_1Tests.WithPurchase(setup =>
    {
        var invoice = Job012_1Tests.NewDoc<CPurchaseInvoice>(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType, setup, 1, 10);
        invoice.Save();
        var src = CPersonMgr.VendorFactory.GetLeafList(Condition.MakeNumeric("{0}.BizRef", setup.Vendor.ID)).Cast<IVendorLeaf>().Single();
        var dest = (IVendorLeaf)Job021_1Tests.NewPerson(CPersonMgr.VendorFactory, "D" + Guid.NewGuid().ToString("N")[..8]);
        dest.BizRef.SubSb = setup.Vendor.SubSb;
        dest.Save();
        var alerts = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            CPurchaseMgr.Instance().MergeVendors(src, dest);
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }
        Assert.Equal(dest.BizRef.ID, CPersistable.GetX<CPurchaseInvoice>(invoice.ID).Vendor.ID);
        Assert.Equal(dest.ID, Assert.Single(CPersonMgr.VendorFactory.GetLeafList(Condition.MakeNumeric("{0}.BizRef", dest.BizRef.ID)).Cast<IVendorLeaf>()).ID);
        Assert.Single(alerts);
        Assert.Throws<Exception>(() => CPurchaseMgr.Instance().MergeVendors(dest, dest));
    });

    // With the SMS.IR settings the message goes out through the gateway.
    [Fact]
    public void Job012_3_SendSms() => Job002_3Tests.WithParams(new Dictionary<string, string>
    {
        ["SMSUSER"] = "9121112233", ["SMSPASS"] = "secret", ["SMSProvider"] = "smsir", ["SMSAPIKEY"] = "job012-key", ["SMSLINENUMBER"] = "",
    }, () =>
    {
        lock (SmsIr.Sent)
            if (!SmsIr.Lines.Contains(30004505000))
                SmsIr.Lines.Insert(0, 30004505000);
        var text = "Job012_3 " + Guid.NewGuid();
        CPurchaseMgr.Instance().SendSms("Vendor", "9127654321", text);
        Assert.Equal(new[] { "09127654321" }, Assert.Single(SmsIr.Sent, s => s.MessageText == text).Mobiles);
    });

    // One add-on a template: adding it again sets its amount, a variable amount of 0 removes it; a percent add-on is
    // taken of the lines after discounts, a negative one lowers what is owed.
    [Fact]
    public void Job012_3_Apx() => Job012_1Tests.WithPurchase(setup =>
    {
        CPurchaseApxRef Ref(EPurchaseApxType type, double amount, double percent, bool negative)
        {
            var apxRef = CPurchaseApxRef.NewApxRef();
            apxRef.Title = "A" + Guid.NewGuid().ToString("N")[..6];
            apxRef.Type = type;
            apxRef.Amount = amount;
            apxRef.Percent = percent;
            apxRef.IsNegative = negative;
            apxRef.Account = setup.Purchase;
            apxRef.Save();
            return apxRef;
        }
        var doc = Job012_1Tests.NewDoc<CPurchaseOrder>(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType, setup, 4, 500);
        doc.Discount = 1000;
        var fixedRef = Ref(EPurchaseApxType.Fixed, 70, 0, false);
        doc.AddApx(fixedRef);
        doc.AddApx(fixedRef, 80);
        Assert.Equal(80, Assert.Single(doc.Apxes).Amount);
        doc.AddApx(Ref(EPurchaseApxType.Percental, 0, 10, false));
        doc.AddApx(Ref(EPurchaseApxType.Fixed, 30, 0, true));
        Assert.Equal(1000 + 80 + 100 - 30, doc.PayableAmount);
        doc.AddApx(fixedRef, 0);
        Assert.Equal(2, doc.Apxes.Count);
        Assert.Equal(1000 + 100 - 30, doc.PayableAmount);
    });
}
