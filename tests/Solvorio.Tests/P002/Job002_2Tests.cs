// 002.2: monthly depreciation: a new month is created, calculated and closed, and its calculation undone.
using Solvorio.Asset;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P002;

[Collection("Program")]
public class Job002_2Tests
{
    /// <summary>
    /// A signed-in user, and the month after the last month of the system (this month in a new database): its year,
    /// number and first day, in an open fiscal year.
    /// </summary>
    internal static (int, int, string) NextMonth()
    {
        Job002_1Tests.SignIn();
        var last = CAssetMgr.Instance().CurrentAssetMonth;
        var today = CalrenorDateTime.ShamsiToday();
        var (year, month) = last == null ? (CalrenorDateTime.ToYear(today), Convert.ToInt32(today.Substring(5, 2)))
            : last.Month == EMonth.Esfand ? (last.Year + 1, 1) : (last.Year, (int)last.Month + 1);
        var start = CalrenorDateTime.CorrectDate(CalrenorDateTime.formatshdate(year.ToString(), month.ToString(), "01"));
        P009.Job009_2Tests.OpenYear(start);
        return (year, month, start);
    }

    [Fact]
    public void Job002_2()
    {
        var (year, monthNo, start) = NextMonth();
        var mgr = CAssetMgr.Instance();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        var good = Job002_1Tests.NewGood(tag, group, location, holder, start, 6001);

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

    // One month's calculation of each kind of good: descending by the yearly percent with the fraction carried, sold,
    // set aside, adjusted in the month (the adjustment raises the total the straight line spreads), and near its
    // salvage value (the rest is taken at once). A calculated month is not calculated again.
    [Fact]
    public void Job002_2_Calculation()
    {
        var (year, monthNo, start) = NextMonth();
        var mgr = CAssetMgr.Instance();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        var (descending, _, _) = Job002_1Tests.Setup(tag + "d", 24, EDepreciationMethod.Descending);
        var declining = Job002_1Tests.NewGood(tag + "d", descending, location, holder, start, 12001);
        var sold = Job002_1Tests.NewGood(tag + "s", group, location, holder, start, 6001);
        var sale = sold.NewSale();
        sale.Date = start;
        sale.Cost = 7000;
        sale.Save();
        sold.Sale = sale;
        sold.Save();
        var asided = Job002_1Tests.NewGood(tag + "a", group, location, holder, start, 6001);
        var aside = asided.NewAside();
        aside.StartDate = start;
        aside.EndDate = CalrenorDateTime.AddMonth(start, 2);
        aside.Save();
        var adjusted = Job002_1Tests.NewGood(tag + "j", group, location, holder, start, 6001);
        var adjustment = adjusted.NewAttachment();
        adjustment.Date = CalrenorDateTime.AddDay(start, 5);
        adjustment.Cost = 600;
        adjustment.Dsc = "J" + tag;
        adjustment.Save();
        var last = Job002_1Tests.NewGood(tag + "l", group, location, holder, start, 101);

        var month = mgr.CreateNewMonth(year, monthNo);
        try
        {
            mgr.DoMonthCalc(month);
            Assert.Throws<CException>(() => mgr.DoMonthCalc(month));
            CAssetGood Calculated(CAssetGood g) => CAssetGood.GetByAssetNo(g.AssetNo);
            var d = Calculated(declining);
            Assert.Equal((240d, 0.02), (d.MonthDepreciation, Math.Round(d.RoundRemain, 2)));
            Assert.Equal((EAssetGoodAssetStatus.Sold, 0d), (Calculated(sold).AssetStatus, Calculated(sold).TotalDepreciation));
            Assert.Equal((EAssetGoodAssetStatus.Asided, 0d), (Calculated(asided).AssetStatus, Calculated(asided).TotalDepreciation));
            Assert.Equal((6601d, 110d), (Calculated(adjusted).TotalValue, Calculated(adjusted).MonthDepreciation));
            Assert.Equal((EAssetGoodAssetStatus.Depreciated, 100d), (Calculated(last).AssetStatus, Calculated(last).TotalDepreciation));
        }
        finally
        {
            mgr.UndoMonthCalc(month);
        }
        Assert.Equal((EAssetGoodAssetStatus.Active, 6001d), (CAssetGood.GetByAssetNo(adjusted.AssetNo).AssetStatus, CAssetGood.GetByAssetNo(adjusted.AssetNo).TotalValue));
    }
}
