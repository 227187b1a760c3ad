// 008.9: inventory reports and charts: the goods supply report over a stock and the chart of issued goods.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_9Tests
{
    [Fact]
    public void Job008_9()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, Job008_1Tests.Kind(EInvDocType.GoodIn, tag), good, 9).UpToQtyConfirm();
        Job008_1Tests.Doc(EInvDocType.GoodOut, stock, Job008_1Tests.Kind(EInvDocType.GoodOut, tag), good, 2).UpToQtyConfirm();

        var report = CInventoryMgr.Instance().RptGoodSupplyList(null, null, stock, 0, 0, null, false, false,
            Condition.MakeNumeric("{0}.ID", good.ID), false, good.Name, "", false, "R" + tag);
        var row = Assert.Single(((IEnumerable<CGoodTurn>)report.DataSource));
        Assert.Equal((good.ID, 7.0), (row.GoodID, row.Remain));
        Assert.Null(CInventoryMgr.Instance().RptGoodSupplyList(null, null, stock, 0, 0, null, false, false,
            Condition.MakeNumeric("{0}.ID", -1), false, "", "", false, "R" + tag));

        var chart = CalrenorOther.RunWithDBSession(dbs => CInventoryChart.GetInventoryByGood(new ViewModel
        {
            { "report", new ViewModel
                {
                    { "title", "C" + tag }, { "type", "GoodOut" }, { "chartType", "Bar" }, { "chartAccording", "Qty" },
                    { "goodCondition", "{0}.ID = -1" }, { "condition", "good.ID = " + good.ID }, { "DashBoardItemCount", 0 },
                }
            },
        }, dbs));
        Assert.Equal(good.Name, chart.ValueTitles[0]);
    }

    // Eight goods issued: the chart shows the first five and the others summed; a detailed receivers' report with
    // remains over a stock that no receiver took from is empty.
    [Fact]
    public void Job008_9_ChartOfEightGoods()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var goods = Enumerable.Range(0, 8).Select(n => Job008_1Tests.Good(stock, tag + n)).ToList();
        foreach (var type in new[] { EInvDocType.GoodIn, EInvDocType.GoodOut })
        {
            var doc = CInvDoc.New(type, stock);
            doc.InvDocKind = Job008_1Tests.Kind(type, tag);
            foreach (var good in goods)
            {
                var item = doc.NewItem();
                item.Good = good;
                item.Unit = good.Unit;
                item.InputQtyForBinding = 2;
                doc.Items.Add(item);
            }
            doc.Save();
            doc.UpToQtyConfirm();
        }

        var chart = CalrenorOther.RunWithDBSession(dbs => CInventoryChart.GetInventoryByGood(new ViewModel
        {
            { "report", new ViewModel
                {
                    { "title", "C" + tag }, { "type", "GoodOut" }, { "chartType", "Pie" }, { "chartAccording", "Qty" },
                    { "goodCondition", "{0}.ID = -1" }, { "condition", "invdoc.Stock.ID = " + stock.ID }, { "DashBoardItemCount", 0 },
                }
            },
        }, dbs));
        Assert.Equal("ساير", chart.ValueTitles[5]);
        Assert.Empty(CInventoryMgr.Instance().RptReceiversTurning(null, null, null, stock.ID, true, false));
    }

    // The batch supply report over a stock counts a batch's receipts into that stock alone: 9 in it and 4 in
    // another leave 9.
    [Fact]
    public void Job008_9_BatchSupplyOfStock()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var other = Job008_1Tests.Stock(tag + "o");
        var good = Job008_1Tests.Good(stock, tag);
        good.HasBatch = true;
        var batch = CBatch.New(good, true);
        good.AddBatch(batch);
        ((CPersistable)good).Save();
        var kind = Job008_1Tests.Kind(EInvDocType.GoodIn, tag);
        foreach (var (into, qty) in new[] { (stock, 9.0), (other, 4.0) })
            Job008_1Tests.Doc(EInvDocType.GoodIn, into, kind, good, qty, batch: batch).UpToQtyConfirm();

        var report = CInventoryMgr.Instance().RptBatchSupply(Condition.MakeNumeric("{0}.ID", good.ID), good.Name, stock, false, "B" + tag);
        Assert.Equal(9.0, Assert.Single((IEnumerable<CGoodTurn>)report.DataSource).Remain);
    }
}
