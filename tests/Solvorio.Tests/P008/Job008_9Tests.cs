// 008.9: inventory reports and charts: the goods supply report over a stock and the chart of issued goods.
using Solvorio.Common;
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
}
