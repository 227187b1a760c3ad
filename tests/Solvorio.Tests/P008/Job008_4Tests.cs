// 008.4: a goods document turned into an inventory document: a confirmed request from the stock copied into an issue
// that refers to it, which may not take more than the request holds.
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_4Tests
{
    [Fact]
    public void Job008_4()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, Job008_1Tests.Kind(EInvDocType.GoodIn, tag), good, 10).UpToQtyConfirm();

        var request = CInvReqBase.New(CInventoryMgr.InvDocTypeFactory.InvReqOutType, stock);
        var line = request.NewItem();
        line.Good = good;
        line.Unit = good.Unit;
        line.InputQty = 5;
        line.calcQty();
        request.Items.Add(line);
        request.Save();
        CKernelMgr.Instance().UpToConfirm(request);

        var issue = CInvDoc.New(EInvDocType.GoodOut, stock, request.DocDate);
        issue.InvDocKind = Job008_1Tests.Kind(EInvDocType.GoodOut, tag);
        CInventoryMgr.CopyGoodDoc(CPersistable.GetX<CInvReqOut>(request.ID), issue);
        Assert.Equal(request.ID, issue.RefDoc.ID);
        var copied = Assert.Single(issue.Items);
        Assert.Equal(good.ID, copied.Good.ID);
        Assert.Equal(5, copied.Qty);

        copied.InputQty = 7;
        copied.calcQty();
        issue.Save();
        Assert.Contains(good.CodeName, Assert.ThrowsAny<Exception>(() => issue.UpToQtyConfirm()).Message);
        copied.InputQty = 5;
        copied.calcQty();
        issue.Save();
        issue.UpToQtyConfirm();
        Assert.Equal(5, Job008_1Tests.Supply(good, stock));
    }
}
