// 008.1: goods received into a stock and issued out of it; the stock's supply follows the confirmed quantities.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Tests.P001;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_1Tests
{
    // Signed in through AccessMgr.Login, as the program starts a user's session (the inventory's goods tree is read
    // then), with the fiscal year of today open.
    internal static CStock Stock(string tag)
    {
        CInventoryMgr.Instance();
        var login = "inv" + Guid.NewGuid().ToString("N")[..8];
        Job001_1Tests.NewUser(login, "p" + login);
        AccessMgr.Instance().Login(login, "p" + login, true);
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var stock = CStock.New();
        stock.Code = Math.Abs(tag.GetHashCode() % 100000);
        stock.Name = "S" + tag;
        stock.Save();
        return stock;
    }

    internal static CInvDocKind Kind(EInvDocType type, string tag, bool priced = false)
    {
        var kind = CInvDocKind.New(type);
        kind.Name = "K" + type + tag;
        kind.EffectInSupply = true;
        kind.EffectInPricing = priced;
        kind.Save();
        return kind;
    }

    // A good of the inventory's goods tree, in a group kept in the stock.
    internal static IInvGood Good(CStock stock, string tag, EPricingMethod pricing = 0)
    {
        var group = CInventoryMgr.GoodFactory.NewNode(null);
        group.Name = "GG" + tag;
        group.PricingMethod = pricing;
        group.Stocks.Add(stock);
        group.Save();
        var leaf = CInventoryMgr.GoodFactory.NewLeaf(group);
        var good = (IInvGood)leaf.BizRef;
        good.Name = "G" + tag;
        good.Unit = Job006_1Tests.Unit("U" + tag);
        ((CPersistable)good).Save();
        leaf.Save();
        return good;
    }

    internal static CInvDoc Doc(EInvDocType type, CStock stock, CInvDocKind kind, IInvGood good, double qty, double unitAmount = 0, CBatch batch = null)
    {
        var doc = CInvDoc.New(type, stock);
        doc.InvDocKind = kind;
        var item = doc.NewItem();
        item.Good = good;
        item.Unit = good.Unit;
        item.Batch = batch;
        item.InputQty = qty;
        item.calcQty();
        item.UnitAmount = unitAmount;
        doc.Items.Add(item);
        doc.Save();
        return doc;
    }

    internal static double Supply(IInvGood good, CStock stock)
        => (double)CInventoryMgr.Instance().GetSupply(good, null, null, stock, false, false).Qty;

    // Ten received and confirmed, four issued and confirmed: six left; an issue beyond the supply is refused.
    [Fact]
    public void Job008_1()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Stock(tag);
        var good = Good(stock, tag);
        var receipt = Doc(EInvDocType.GoodIn, stock, Kind(EInvDocType.GoodIn, tag), good, 10);
        receipt.UpToQtyConfirm();
        Assert.Equal(EQtyStatus.QtyConfirm, CPersistable.GetX<CInvDoc>(receipt.ID).QtyStatus);
        Assert.Equal(10, Supply(good, stock));

        var outKind = Kind(EInvDocType.GoodOut, tag);
        Doc(EInvDocType.GoodOut, stock, outKind, good, 4).UpToQtyConfirm();
        Assert.Equal(6, Supply(good, stock));

        var tooMuch = Doc(EInvDocType.GoodOut, stock, outKind, good, 7);
        Assert.ThrowsAny<Exception>(() => tooMuch.UpToQtyConfirm());
        Assert.Equal(6, Supply(good, stock));
    }
}
