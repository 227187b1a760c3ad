// 008.3: document kinds with their direction, the stocks they serve and the accounts their documents post to.
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Tests.P002;
using Solvorio.Tests.P003;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_3Tests
{
    // Kinds are listed by direction; one limited to another stock is not offered in the current one; accounts set on a
    // kind afterwards are written onto its draft documents' lines (receipt: debit, credit; issue: the other way); a kind
    // that asks for a project (kept with it) refuses its documents without one.
    [Fact]
    public void Job008_3()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        CInventoryMgr.Instance().CurrentStock = stock;
        var good = Job008_1Tests.Good(stock, tag);
        var inKind = Job008_1Tests.Kind(EInvDocType.GoodIn, tag);
        var outKind = Job008_1Tests.Kind(EInvDocType.GoodOut, tag);
        var elsewhere = CInvDocKind.New(EInvDocType.GoodIn);
        elsewhere.Name = "KE" + tag;
        elsewhere.Stocks.Add(Job008_1Tests.Stock(tag + "e"));
        elsewhere.Save();
        CInventoryMgr.Instance().CurrentStock = stock;

        var ins = CInvDocKind.GetList(EInvDocType.GoodIn);
        Assert.Contains(ins, k => k.ID == inKind.ID);
        Assert.DoesNotContain(ins, k => k.ID == outKind.ID);
        var offered = CInvDocKind.Get2ItemsActiveList(EInvDocType.GoodIn).Cast<object[]>().Select(r => (int)r[0]).ToList();
        Assert.Contains(inKind.ID, offered);
        Assert.DoesNotContain(elsewhere.ID, offered);

        var receipt = Job008_1Tests.Doc(EInvDocType.GoodIn, stock, inKind, good, 3, 10);
        var (debit, credit) = Job003_1Tests.Accounts(tag);
        inKind.DebitAccount = debit;
        inKind.CreditAccount = credit;
        inKind.Save();
        Assert.Equal(1, inKind.SetInvDocsAccounts());
        var line = CPersistable.GetX<CInvDoc>(receipt.ID).Items.Single();
        Assert.Equal(debit.ID, line.Account.ID);
        Assert.Equal(credit.ID, line.Account2.ID);

        inKind.HasProject = true;
        inKind.Save();
        Job002_3Tests.WithParams(new() { ["UseProject"] = "1" }, () =>
            Assert.Contains("پروژه".Translate(), CalrenorOther.RunWithDBSession(dbs => CPersistable.GetX<CInvDoc>(receipt.ID).ValidateQty(dbs, true, false))));
    }
}
