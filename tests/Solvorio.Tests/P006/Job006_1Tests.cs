// 006.1: the goods catalogue: a good on the goods tree with a unit, a secondary unit, a packing and a barcoded batch.
using Solvorio.Common;
using Solvorio.Good;
using Xunit;

namespace Solvorio.Tests.P006;

[Collection("Program")]
public class Job006_1Tests
{
    // Runs test with packings, batches, barcodes and secondary units on, then puts the settings back.
    internal static void WithGoodSettings(Action test)
    {
        var names = new[] { "UsePacking", "UseBatch", "UseBarcode", "UseSecondaryUnit", "BarcodeCoNumber" };
        var old = names.Select(n => Param.GetParam(n)).ToList();
        foreach (var n in names)
            Param.SetParam(n, n == "BarcodeCoNumber" ? "12345" : "1");
        try
        {
            test();
        }
        finally
        {
            for (var i = 0; i < names.Length; i++)
                Param.SetParam(names[i], old[i]);
        }
    }

    internal static CGoodUnit Unit(string name)
    {
        var unit = new CGoodUnit { Name = name };
        unit.Save();
        return unit;
    }

    // A new good under the goods tree's root, in the given unit, saved with its leaf.
    internal static CGood NewGood(string name, CGoodUnit unit, Action<CGood> fill = null)
    {
        CGoodMgr.Instance();
        var leaf = CGoodMgr.SaleGoodFactory.NewLeaf(null);
        var good = (CGood)leaf.BizRef;
        good.Name = name;
        good.Unit = unit;
        fill?.Invoke(good);
        good.Save();
        leaf.Save();
        return good;
    }

    // Found by code and by barcode; the secondary unit converts, the packing (the default one) and the batch come back with
    // the good, the made barcode (626, the company number, a serial) carries the EAN-13 check digit and the good's barcode
    // text is rebuilt from its batches. A new secondary unit is then kept (the change is logged).
    [Fact]
    public void Job006_1() => WithGoodSettings(() =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var packing = new CPacking { Name = "P" + tag };
        packing.Save();
        var box = Unit("B" + tag);
        var good = NewGood("G" + tag, Unit("U" + tag), g =>
        {
            g.SecondaryUnit = box;
            g.UnitRatio = 12;
            g.HasBatch = true;
            g.AddPacking(packing);
            g.PackingDetails.Single()["IsDefault"] = true;
            var batch = CBatch.New(g, true);
            batch.BatchNo = "N" + tag;
            g.AddBatch(batch);
        });

        Assert.Equal(good.ID, CGood.GetByCode(good.Code).ID);
        var found = CPersistable.GetX<CGood>(good.ID);
        Assert.Equal(24, found.ConvertUnit(2, found.Unit, box));
        Assert.Equal(packing.ID, Assert.Single(found.Packings).ID);
        Assert.Equal(packing.ID, found.DefaultUnitOrPackingID);
        Assert.True(Convert.ToBoolean(Assert.Single(found.PackingDetails)["IsDefault"]));
        var barcode = Assert.Single(found.Batches).Barcode;
        Assert.StartsWith("626", barcode);
        Assert.Equal(13, barcode.Length);
        // EAN-13: the digits weigh 1 and 3 in turn, and the check digit brings their sum to a multiple of 10.
        Assert.Equal(0, barcode.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum() % 10);
        Assert.Equal(good.ID, Assert.Single(CBatch.GetGoods(barcode)).ID);
        Assert.Equal(barcode, found.Barcodes);

        var carton = Unit("C" + tag);
        found.SecondaryUnit = carton;
        found.UnitRatio = 6;
        found.Save();
        Assert.Equal(carton.ID, CPersistable.GetX<CGood>(good.ID).SecondaryUnit.ID);
    });

    // Refused: a code that another good has, a secondary unit that is the unit itself or a ratio without one, a unit
    // foreign to the good, and a batch barcode of the scales' format (13 digits starting 21).
    [Fact]
    public void Job006_1_Refused() => WithGoodSettings(() =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var unit = Unit("U" + tag);
        var good = NewGood("G" + tag, unit);
        Assert.Throws<ValidationException>(() => NewGood("H" + tag, unit, g => g.Code = good.Code));

        good.SecondaryUnit = unit;
        good.UnitRatio = 0;
        Assert.Equal(2, CalrenorOther.RunWithDBISession(s => good.ValidateUnit(s, false), true).Split(", ").Length);
        good.SecondaryUnit = null;
        good.UnitRatio = 12;
        Assert.NotEmpty(CalrenorOther.RunWithDBISession(s => good.ValidateUnit(s, false), true));
        Assert.Throws<Exception>(() => good.ConvertUnit(1, Unit("X" + tag), unit));

        var format = Param.GetParam("ScalesBarcodeFormat");
        Param.SetParam("ScalesBarcodeFormat", "13,21,5,5");
        try
        {
            var ex = Assert.Throws<ValidationException>(() => NewGood("S" + tag, unit, g => g.AddBatch(new CBatch { BatchNo = "1", Barcode = "2100001000012" })));
            Assert.Contains("21", ex.Message);
        }
        finally
        {
            Param.SetParam("ScalesBarcodeFormat", format);
        }
    });
}
