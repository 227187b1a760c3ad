// 002.2: monthly depreciation: a new month is created, calculated and closed, and its calculation undone.
using Solvorio.Asset;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P002;

[Collection("Program")]
public class Job002_2Tests
{
    /// <summary>
    /// The year and month after the last month of the system, this month in a new database.
    /// </summary>
    internal static (int, int) NextMonth()
    {
        var last = CAssetMgr.Instance().CurrentAssetMonth;
        if (last == null)
            return (CalrenorDateTime.ToYear(CalrenorDateTime.ShamsiToday()), Convert.ToInt32(CalrenorDateTime.ShamsiToday().Substring(5, 2)));
        return last.Month == EMonth.Esfand ? (last.Year + 1, 1) : (last.Year, (int)last.Month + 1);
    }

    [Fact]
    public void Job002_2()
    {
        Job002_1Tests.SignIn();
        var mgr = CAssetMgr.Instance();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (year, monthNo) = NextMonth();
        var start = CalrenorDateTime.CorrectDate(CalrenorDateTime.formatshdate(year.ToString(), monthNo.ToString(), "01"));
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        var good = Job002_1Tests.NewGood(tag, group, location, holder, start, 6001);

        P009.Job009_2Tests.OpenYear(start);
        var month = mgr.CreateNewMonth(year, monthNo);
        try
        {
            Assert.Equal(month.ID, mgr.CurrentAssetMonth.ID);
            Assert.Throws<CException>(() => mgr.CreateNewMonth(year, monthNo));
            mgr.DoMonthCalc(month);

            good = CAssetGood.GetByAssetNo(good.AssetNo);
            Assert.Equal((100d, 100d), (good.MonthDepreciation, good.TotalDepreciation));
            Assert.True(mgr.GetLastClosedMonth().IsClosed);
            var history = CPersistable.Get<CAssetGoodHistory>(Condition.MakeNumeric("{0}.AssetGood", good.ID, true));
            Assert.Equal((0d, 100d, 100d), (history.TotalDepreciation, history.TotalDepreciationAfterCalc, history.MonthDepreciation));
        }
        finally
        {
            mgr.UndoMonthCalc(month);
        }
        good = CAssetGood.GetByAssetNo(good.AssetNo);
        Assert.Equal(0d, good.TotalDepreciation);
        Assert.Null(CAssetMonth.Get(year, monthNo));
    }
}
