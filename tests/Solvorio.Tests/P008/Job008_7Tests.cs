// 008.7: stock on hand and the goods' movement: the turnover lines with their running remains, the supply list and the
// goods kept in a stock.
using Solvorio.Common;
using Solvorio.Inventory;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_7Tests
{
    [Fact]
    public void Job008_7()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        var inKind = Job008_1Tests.Kind(EInvDocType.GoodIn, tag);
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, inKind, good, 10).UpToQtyConfirm();
        Job008_1Tests.Doc(EInvDocType.GoodOut, stock, Job008_1Tests.Kind(EInvDocType.GoodOut, tag), good, 4).UpToQtyConfirm();
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, inKind, good, 1);
        var goodCnd = Condition.MakeNumeric("{0}.ID", good.ID);

        var turns = CInventoryMgr.Instance().GetGoodTurn(goodCnd, null, null, stock: stock);
        // Lines of a day run receipts first, then issues; a draft counts when no status is asked for.
        Assert.Equal(new double[] { 10, 11, 7 }, turns.Select(t => t.Remain));
        Assert.Equal(new double[] { 0, 0, 4 }, turns.Select(t => t.QtyOut));

        var supply = Assert.Single(CInventoryMgr.Instance().GetGoodSupplyList(goodCnd, null, null, stock));
        Assert.Equal(7, supply.Remain);
        Assert.Equal(good.ID, supply.GoodID);
        Assert.Contains(CInventoryMgr.Instance().GetGoods(stock), g => g.ID == good.ID);
    }

    // From a start date, a good's row carries the receipt before it as its opening and runs its remain on from it.
    [Fact]
    public void Job008_7_SupplyFromStartDate()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        var today = CalrenorDateTime.ShamsiToday();
        foreach (var (type, date, qty) in new[] { (EInvDocType.GoodIn, CalrenorDateTime.AddDay(today, -1), 10), (EInvDocType.GoodOut, today, 4) })
        {
            var doc = CInvDoc.New(type, stock, date);
            doc.InvDocKind = Job008_1Tests.Kind(type, tag);
            var item = doc.NewItem();
            item.Good = good;
            item.Unit = good.Unit;
            item.InputQtyForBinding = qty;
            doc.Items.Add(item);
            doc.Save();
            doc.UpToQtyConfirm();
        }

        var supply = Assert.Single(CInventoryMgr.Instance().GetGoodSupplyList(Condition.MakeNumeric("{0}.ID", good.ID), today, null, stock));
        Assert.Equal((10.0, 4.0, 6.0), (supply.OldRemain, supply.QtyOut, supply.Remain));
    }
}
