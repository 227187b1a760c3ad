// 006.2: bills of material: the parts of a product kept as CBOM rows and read back for the product.
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.P006;

[Collection("Program")]
public class Job006_2Tests
{
    internal static CBOM Part(IGood product, IGood part, double qty) => new CBOM { Good = product, DetailGood = part, Qty = qty };

    // A product made of two parts: the rows are saved together, read back for the product and listed with their codes;
    // a part named twice for the same product is refused and reported to the user.
    [Fact]
    public async Task Job006_2()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var unit = Job006_1Tests.Unit("U" + tag);
        var product = Job006_1Tests.NewGood("P" + tag, unit);
        var flour = Job006_1Tests.NewGood("F" + tag, unit, g => g.Code = Random.Shared.NextInt64(100_000_000, 1_000_000_000));
        var sugar = Job006_1Tests.NewGood("S" + tag, unit);
        var alerts = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            Assert.True(CBOM.SaveItems(new List<CBOM> { Part(product, flour, 2), Part(product, sugar, 0.5) }, new List<CBOM>()));

            var bom = CBOM.GetForGood(product.ID);
            Assert.Equal(new[] { flour.ID, sugar.ID }, bom.Select(b => b.DetailGoodID).OrderBy(i => i));
            Assert.Equal(2, bom.Single(b => b.DetailGoodID == flour.ID).Qty);
            // A part's code of nine digits reaches its view model whole, not in a float's exponent form.
            Assert.Equal(flour.Code + "-" + flour.Name, bom.Single(b => b.DetailGoodID == flour.ID).ToViewModel()["DetailGoodCodeText"]);
            var rows = await CBOM.GetListAsync(Condition.MakeNumeric("good.ID", product.ID));
            Assert.Contains(rows, r => (string)r["DetailGoodCodeText"] == flour.Code + "-" + flour.Name && (string)r["UnitName"] == unit.Name);

            Assert.False(CBOM.SaveItems(new List<CBOM> { Part(product, flour, 3) }, new List<CBOM>()));
            Assert.Contains(flour.Name, Assert.Single(alerts));
            Assert.Equal(2, CBOM.GetForGood(product.ID).Count);
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }
    }
}
