// 008.6: stock-taking: the stock's supply taken as the system count, the goods counted, and the difference put right by
// an adjusting receipt or issue of the kinds the settings name.
using Solvorio.Common;
using Solvorio.Inventory;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_6Tests
{
    [Fact]
    public void Job008_6()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        Job008_1Tests.Doc(EInvDocType.GoodIn, stock, Job008_1Tests.Kind(EInvDocType.GoodIn, tag), good, 10).UpToQtyConfirm();
        var names = new[] { "AdjustGoodInKindID", "AdjustGoodOutKindID" };
        var old = names.Select(n => Param.GetParam(n)).ToList();
        Param.SetParam(names[0], Job008_1Tests.Kind(EInvDocType.GoodIn, tag + "a").ID.ToString());
        Param.SetParam(names[1], Job008_1Tests.Kind(EInvDocType.GoodOut, tag + "a").ID.ToString());
        try
        {
            var adjust = CInvAdjust.New(stock, CalrenorDateTime.ShamsiToday(), "A" + tag);
            Assert.True(CPersistable.GetX<CStock>(stock.ID).InAdjust);
            var item = Assert.Single(adjust.Items);
            Assert.Equal((good.ID, 10.0), (item.Good.ID, item.SystemCount));

            item.Counting1 = 8;
            item.Counting2 = 8;
            adjust.EndAdjust();
            Assert.Equal(EInvAdjustStatus.Done, CPersistable.GetX<CInvAdjust>(adjust.ID).Status);
            Assert.False(CPersistable.GetX<CStock>(stock.ID).InAdjust);
            Assert.Equal(8, Job008_1Tests.Supply(good, stock));
        }
        finally
        {
            for (var i = 0; i < names.Length; i++)
                Param.SetParam(names[i], old[i]);
        }
    }
}
