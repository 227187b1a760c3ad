// 008.8: requisitions in and out of a stock, and goods below their reorder point.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_8Tests
{
    // A purchase request counts as a draft until confirmed, then as not yet referred to; a good whose supply (3) is not
    // above its reorder point (5) is listed with its order quantity, and leaves the list once its supply is above it.
    [Fact]
    public void Job008_8()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        CInventoryMgr.Instance().CurrentStock = stock;
        var good = Job008_1Tests.Good(stock, tag);
        good.OrderPoint = 5;
        good.OrderQty = 20;
        ((CPersistable)good).Save();
        var inKind = Job008_1Tests.Kind(EInvDocType.GoodIn, tag);
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, inKind, good, 3).UpToQtyConfirm();

        var today = CalrenorDateTime.ShamsiToday();
        var request = CInvReqBase.New(CInventoryMgr.InvDocTypeFactory.InvReqInType, stock);
        var line = request.NewItem();
        line.Good = good;
        line.Unit = good.Unit;
        line.InputQty = 20;
        line.calcQty();
        request.Items.Add(line);
        request.Save();
        Assert.Equal(1, CInvReqIn.GetDraftCount(today));
        CKernelMgr.Instance().UpToConfirm(request);
        Assert.Equal((0, 1), (CInvReqIn.GetDraftCount(today), CInvReqIn.GetUnrefedCount(today)));

        var order = Assert.Single(CInventoryMgr.Instance().GetGoodOrders(stock, null));
        Assert.Equal((good.Code, 3.0, 20.0), (order.GoodCode, order.Qty, order.OrderQty));
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, inKind, good, 3).UpToQtyConfirm();
        Assert.Empty(CInventoryMgr.Instance().GetGoodOrders(stock, null));
    }

    // Before the goods tree is read (its query task gives no tree), the batch goods tree is no tree either, as the goods
    // tree is; a new session reads the goods tree again.
    [Fact]
    public void Job008_8_BatchTreeUnread()
    {
        HBFactory.Instance().RegisterQueryTask(new QueryTask<IGoodNode>("InvGoodTree", dbs => null));
        try
        {
            Assert.Null(CInventoryMgr.Instance().GetBatchGoodTree((CStock)null));
        }
        finally
        {
            Job008_1Tests.Stock(Guid.NewGuid().ToString("N")[..8]);
        }
    }
}
