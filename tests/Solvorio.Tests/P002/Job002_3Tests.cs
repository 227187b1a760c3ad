// 002.3: the asset documents of a month: depreciation, purchase and sale post their ledger lines when the month is
// calculated.
using Solvorio.Asset;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P002;

[Collection("Program")]
public class Job002_3Tests
{
    /// <summary>
    /// Runs test with the named settings set, then puts them back.
    /// </summary>
    internal static void WithParams(Dictionary<string, string> values, Action test)
    {
        var old = values.Keys.ToDictionary(k => k, k => Param.GetParam(k));
        foreach (var v in values)
            Param.SetParam(v.Key, v.Value);
        try
        {
            test();
        }
        finally
        {
            foreach (var v in old)
                Param.SetParam(v.Key, v.Value);
        }
    }

    private static double Sum(CAssetDoc doc, CAccount account, bool credit)
        => CPersistable.GetX<CAssetDoc>(doc.ID).GenLdItems.Where(l => l.Account.ID == account.ID).Sum(l => credit ? l.Credit : l.Debit);

    [Fact]
    public void Job002_3()
    {
        var (year, monthNo, start) = Job002_2Tests.NextMonth();
        var mgr = CAssetMgr.Instance();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        var good = Job002_1Tests.NewGood(tag, group, location, holder, start, 6001);
        var sold = Job002_1Tests.NewGood(tag + "s", group, location, holder, start, 2001);
        var sale = sold.NewSale();
        sale.Date = start;
        sale.Cost = 2500;
        sale.Tax = 100;
        sale.Save();
        sold.Sale = sale;
        sold.Save();

        WithParams(new()
        {
            ["AssetGenerateDepreciationGenLds"] = "1", ["AssetGenerateSaleGenLds"] = "1", ["AssetGeneratePurchaseGenLds"] = "1",
            ["AssetPurchaseControlAccountID"] = Job002_1Tests.Account("Control" + tag).ID.ToString(),
            ["AssetSaleControlAccountID"] = Job002_1Tests.Account("SaleControl" + tag).ID.ToString(),
            ["AssetSaleRevExAccountID"] = Job002_1Tests.Account("RevEx" + tag).ID.ToString(),
            ["AssetSaleTaxAccountID"] = Job002_1Tests.Account("Tax" + tag).ID.ToString(),
        }, () =>
        {
            var month = mgr.CreateNewMonth(year, monthNo);
            try
            {
                mgr.DoMonthCalc(month);
                month = CPersistable.Get<CAssetMonth>(month.ID);

                var depreciation = month.DepreciationDoc;
                Assert.Equal(EDocStatus.Confirmed, depreciation.DocStatus);
                Assert.Equal((100d, 100d), (Sum(depreciation, group.DepreciationCostAccount, false), Sum(depreciation, group.CumulativeDepreciationAccount, true)));
                Assert.Equal(8002d, Sum(month.PurchaseDoc, group.AssetAccount, false));
                var saleDoc = month.AssetSaleDoc;
                Assert.Equal(2001d, Sum(saleDoc, group.AssetAccount, true));
                var lines = CPersistable.GetX<CAssetDoc>(saleDoc.ID).GenLdItems;
                Assert.Equal(lines.Sum(l => l.Debit), lines.Sum(l => l.Credit));
                Assert.Equal(EAssetGoodAssetStatus.Sold, CAssetGood.GetByAssetNo(sold.AssetNo).AssetStatus);
            }
            finally
            {
                mgr.UndoMonthCalc(month);
            }
        });
    }

    // A month whose documents can't post is not calculated: without the purchase control account, or with a group
    // that has no accumulated depreciation account (its line is refused), the calculation rolls back and the month
    // stays open.
    [Fact]
    public void Job002_3_Refused()
    {
        var (year, monthNo, start) = Job002_2Tests.NextMonth();
        var mgr = CAssetMgr.Instance();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        var cumulative = group.CumulativeDepreciationAccount;
        group.CumulativeDepreciationAccount = null;
        group.Save();
        var good = Job002_1Tests.NewGood(tag, group, location, holder, start, 6001);

        var month = mgr.CreateNewMonth(year, monthNo);
        try
        {
            WithParams(new() { ["AssetGeneratePurchaseGenLds"] = "1", ["AssetPurchaseControlAccountID"] = "0" },
                () => Assert.Contains("خريد", Assert.Throws<CException>(() => mgr.DoMonthCalc(month)).Message));
            WithParams(new() { ["AssetGenerateDepreciationGenLds"] = "1" },
                () => Assert.Contains("استهلاك انباشته", Assert.Throws<CException>(() => mgr.DoMonthCalc(month)).Message));
            Assert.False(CPersistable.Get<CAssetMonth>(month.ID).IsClosed);
            Assert.Equal(0d, CAssetGood.GetByAssetNo(good.AssetNo).TotalDepreciation);
        }
        finally
        {
            mgr.UndoMonthCalc(month);
            group.CumulativeDepreciationAccount = cumulative;
            group.Save();
        }
    }
}
