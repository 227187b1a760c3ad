// 012.2: purchase requisitions, inquiries and requisition complements: the inventory's inbound requisition made as a
// purchase requisition, an inquiry and an order made from it (the order takes the chosen vendor's inquiry), and a
// complement of it turned into a stock issue requisition.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Tests.P008;
using Solvorio.Tests.P009;
using Xunit;

namespace Solvorio.Tests.P012;

[Collection("Program")]
public class Job012_2Tests
{
    internal static CPurchaseReq NewReq(Job012_1Tests.Setup setup, CStock stock, double qty, Action<CPurchaseReq> edit = null)
    {
        var req = (CPurchaseReq)CInvReqBase.New(CInventoryMgr.InvDocTypeFactory.InvReqInType, stock);
        req.PurchaseInquiryCount = 1;
        var item = req.NewItem();
        item.Good = setup.Good;
        item.Unit = setup.Good.Unit;
        item.InputQty = qty;
        item.calcQty();
        req.Items.Add(item);
        edit?.Invoke(req);
        req.Save();
        req.UpToConfirm();
        return req;
    }

    [Fact]
    public void Job012_2() => Job012_1Tests.WithPurchase(setup =>
    {
        var stock = Job008_1Tests.Stock(Guid.NewGuid().ToString("N")[..8]);
        var req = NewReq(setup, stock, 5);
        Assert.Contains(CPersistable.GetX<CPurchaseReq>(req.ID).ID, CPersistable.GetList<CInvReqIn>(Condition.MakeNumeric("{0}.Stock", stock.ID)).Select(r => r.ID));

        var factory = CPurchaseMgr.PurchaseDocTypeFactory;
        var inquiry = (CPurchaseInquiry)CPurchaseMgr.CopyGoodDoc(req, factory.PurchaseInquiryType);
        inquiry.Vendor = setup.Vendor;
        Assert.Equal(5, Assert.Single(inquiry.Items).Qty);
        inquiry.Items.Single().UnitAmount = 700;
        inquiry.Save();

        var order = (CPurchaseOrder)CPurchaseMgr.CopyGoodDoc(req, factory.PurchaseOrderType);
        Assert.Equal(req.GenericDoc.ID, order.RefDoc.ID);
        order.Vendor = setup.Vendor;
        order.OnVendorChanged();
        Assert.Equal(inquiry.GenericDoc.ID, order.RefDoc.ID);
        order.Items.Single().UnitAmount = 700;
        order.Save();
        Assert.Equal(5, CPersistable.GetX<CPurchaseOrder>(order.ID).TotalQty);
        var proxies = CPurchaseReq.GetPurchaseReqProxies(CInventoryMgr.InvDocTypeFactory.InvReqInType, stock).Result;
        Assert.Equal(1, proxies.Single(p => p.ID == req.ID).DerivedPurchaseInquiryCount);

        var signedIn = AccessMgr.Instance().CurrentUser;
        var user = Job009_8Tests.User("p" + Guid.NewGuid().ToString("N")[..10], null);
        user.AddPermission(new CPermission { Action = AccessMgr.Instance().CreateAction(CPurchaseReqCompliment.LOG_SYSTEM, "EDITCONFIRMED_" + CPurchaseReqCompliment.DOC_TYPE.ToUpper(), "x") });
        user.Save();
        AccessMgr.Instance().CurrentUser = user;
        try
        {
            var complement = (CPurchaseReqCompliment)CPurchaseMgr.CopyGoodDoc(req, factory.PurchaseReqCompliment);
            complement.Save();
            complement.UpToConfirm();
            Assert.Equal(EPurchaseReqComplimentStatus.Waiting, complement.PurchaseReqComplimentStatus);
            var issue = complement.GenerateInvReqOut();
            Assert.IsType<CInvReqOut>(issue);
            Assert.Equal(5, Assert.Single(issue.Items).Qty);
            issue.Save();
            Assert.Equal(EPurchaseReqComplimentStatus.Done, complement.PurchaseReqComplimentStatus);
            Assert.Null(complement.GenerateInvReqOut());
        }
        finally
        {
            AccessMgr.Instance().CurrentUser = signedIn;
        }
    });
}
