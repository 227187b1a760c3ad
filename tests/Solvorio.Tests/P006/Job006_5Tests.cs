// 006.5: goods as spreadsheet rows (imported into the goods tree by GoodExcelHandler, exported by the kernel's goods
// export through the goods business handler) and the registry of the documents whose lines name goods.
using System.Collections;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P006;

[Collection("Program")]
public class Job006_5Tests
{
    // A row makes its group path and its good (with a new unit); the export gives the row back, and importing it again
    // matches the good instead of making a second one.
    [Fact]
    public Task Job006_5() => Job006_3Tests.WithUser(messages =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var code = Random.Shared.Next(100000, 999999);
        var row = new GoodExcelItemDto
        {
            RowIndex = 1, RootNodeName = $"{code} R{tag} > S{tag}", GoodCode = code.ToString(), Name = "G" + tag,
            UnitName = "U" + tag, Brand = "B" + tag, HasTax = "دارد"
        };
        var factory = CGoodMgr.SaleGoodFactory;
        var goods = GoodExcelHandler.Save(new List<GoodExcelItemDto> { row }, factory, out var errors, out var statuses);
        Assert.Empty(errors);
        var good = Assert.Single(goods);
        Assert.Equal("U" + tag, good.UnitName);
        Assert.True(good.HasTax);

        var export = GoodToExcelData.CreateGoodsExcelData(factory, Condition.Make("{0}.BizRef.Name", "G" + tag));
        Assert.Equal(1, export.RowCount);
        Assert.EndsWith($"R{tag} > S{tag}", (string)export.Data[1, 1]);
        Assert.Equal(new object[] { code.ToString(), "G" + tag, "U" + tag, "B" + tag, "دارد" },
            new object[] { export.Data[1, 4].ToString(), export.Data[1, 5], export.Data[1, 6], export.Data[1, 8], export.Data[1, 11] });

        var again = GoodExcelHandler.Save(new List<GoodExcelItemDto> { row }, factory, out errors, out statuses);
        Assert.Equal(good.ID, Assert.Single(again).ID);
        Assert.Single(factory.GetLeafList(Condition.Make("{0}.BizRef.Name", "G" + tag)));
        return Task.CompletedTask;
    });

    // A document kind registered twice stands once, and its list method answers for a period.
    [Fact]
    public void Job006_5_DocRegistry()
    {
        var asked = new List<string>();
        CGoodDocRefInfo.GetDocListCallback list = (from, to, cnd) => { asked.Add(from + "-" + to); return new ArrayList(); };
        CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(typeof(CCostPriceDoc), "CostPriceDoc", "A", list));
        CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(typeof(CCostPriceDoc), "CostPriceDoc", "B", list));
        var info = Assert.Single(CGoodMgr.Instance().DocInfoCollection, i => i.DocType == "CostPriceDoc");
        Assert.Equal("B", info.Dsc);
        info.GetDocList("1403/01/01", "1403/12/29");
        Assert.Equal("1403/01/01-1403/12/29", Assert.Single(asked));
    }

    // A row whose code names another good, or whose name another code has, is a conflict: reported, and no good made.
    [Fact]
    public Task Job006_5_Conflicts() => Job006_3Tests.WithUser(messages =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var code = Random.Shared.Next(100000, 999999).ToString();
        GoodExcelItemDto Row(string goodCode, string name) => new() { RowIndex = 1, RootNodeName = $"{code} R{tag}", GoodCode = goodCode, Name = name, UnitName = "U" + tag };
        var factory = CGoodMgr.SaleGoodFactory;
        var good = Assert.Single(GoodExcelHandler.Save(new List<GoodExcelItemDto> { Row(code, "G" + tag) }, factory, out _, out _));

        Assert.Empty(GoodExcelHandler.Save(new List<GoodExcelItemDto> { Row(code, "H" + tag) }, factory, out _, out var statuses));
        Assert.Contains(good.Name, Assert.Single(statuses));
        Assert.Empty(GoodExcelHandler.Save(new List<GoodExcelItemDto> { Row(code + "1", "G" + tag) }, factory, out _, out statuses));
        Assert.Contains(good.Name, Assert.Single(statuses));
        Assert.Empty(factory.GetLeafList(Condition.Make("{0}.BizRef.Name", "H" + tag)));

        // A row with no unit is an error row, reported and counted.
        var noUnit = Row(code + "2", "N" + tag);
        noUnit.UnitName = null;
        Assert.Empty(GoodExcelHandler.Save(new List<GoodExcelItemDto> { noUnit }, factory, out var errors, out statuses));
        Assert.Single(errors);
        return Task.CompletedTask;
    });
}
