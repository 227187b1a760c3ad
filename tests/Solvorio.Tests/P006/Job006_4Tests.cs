// 006.4: cost price: a product's material cost from its bill of material, kept on a cost price list, and the cost price
// document (a financial document) whose labour comes from the turnover of the wage accounts.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Tests.P009;
using Xunit;

namespace Solvorio.Tests.P006;

[Collection("Program")]
public class Job006_4Tests
{
    // Two parts at 100 and 40 a unit make 2 x 100 + 0.5 x 40 = 220 of material, the cost that the list answers for
    // its date; the document saved with the product's line sees the 150 booked on the wage account in its period.
    [Fact]
    public Task Job006_4() => Job006_3Tests.WithUser(messages =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var unit = Job006_1Tests.Unit("U" + tag);
        var product = Job006_1Tests.NewGood("P" + tag, unit);
        var flour = Job006_1Tests.NewGood("F" + tag, unit);
        var sugar = Job006_1Tests.NewGood("S" + tag, unit);
        Assert.True(CBOM.SaveItems(new List<CBOM> { Job006_2Tests.Part(product, flour, 2), Job006_2Tests.Part(product, sugar, 0.5) }, new List<CBOM>()));

        var list = CCostPrice.New(null);
        list.Name = "C" + tag;
        list.EffectiveDate = "1403/02/01";
        var item = list.NewItem();
        item.Good = product;
        list.Items.Add(item);
        CalrenorOther.DoWithDBSession(dbs =>
        {
            item.CalcMatrialCost(dbs, (s, date, goodID, batchID) => goodID == flour.ID ? 100 : goodID == sugar.ID ? 40 : 0);
            list.Save(dbs);
        });
        Assert.Equal(220, item.MaterialCost);
        Assert.Equal(220, CalrenorOther.RunWithDBSession(dbs => CCostPrice.GetForDate(dbs, "1403/03/01", product.ID), true));

        var voucher = Job009_2Tests.NewDoc();
        var wages = CKernelMgr.AccountFactory.NewLeaf(null);
        wages.Name = "W" + tag;
        wages.Save();
        var wageAccounts = Param.GetParam("CostPriceWageAccIDs");
        Param.SetParam("CostPriceWageAccIDs", wages.ID.ToString());
        try
        {
            CalrenorOther.DoWithDBISession(s =>
            {
                voucher.AddGenLdItem(s, wages, null, null, null, null, 150, 0, "w");
                voucher.GenericDoc.Save(s);
            }, true);
            var doc = CCostPriceDoc.New(voucher.DocDate);
            var line = doc.NewItem();
            line.Good = product;
            line.Qty = 10;
            line.UnitAmount = 220;
            line.Amount = 2200;
            doc.Items.Add(line);
            doc.Save();
            Assert.Equal(2200, CPersistable.GetX<CCostPriceDoc>(doc.ID).ItemsAmount);
            Assert.Contains(messages, m => m.Contains(product.Code.ToString()));
            Assert.Equal(150, doc.GetWageAccTurn().Item1);
        }
        finally
        {
            Param.SetParam("CostPriceWageAccIDs", wageAccounts);
            voucher.Delete();
        }
        return Task.CompletedTask;
    });
}
