// 008.2: an inventory document through its status steps: quantities confirmed, then observed in money with its ledger
// lines from the document kind's accounts, and back to draft.
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_2Tests
{
    // A receipt of 5 at 100 whose kind posts to the ledger: observed, it debits the kind's debit account and credits its
    // credit account with 500; back to draft, the ledger lines go and the quantities stay confirmed.
    [Fact]
    public void Job008_2()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        var good = Job008_1Tests.Good(stock, tag);
        var (debit, credit) = Job003_1Tests.Accounts(tag);
        var kind = CInvDocKind.New(EInvDocType.GoodIn);
        kind.Name = "KL" + tag;
        kind.EffectInSupply = true;
        kind.GenerateGenLd = true;
        kind.DebitAccount = debit;
        kind.CreditAccount = credit;
        kind.Save();

        var doc = Job008_1Tests.Doc(EInvDocType.GoodIn, stock, kind, good, 5, 100);
        Assert.Equal(EDocStatus.Draft, CKernelMgr.Instance().LoadDoc(doc.ID).DocStatus);
        doc.UpToQtyConfirm();
        CKernelMgr.Instance().UpToObserved(CPersistable.GetX<CInvDoc>(doc.ID));

        var observed = CPersistable.GetX<CInvDoc>(doc.ID);
        Assert.Equal(EDocStatus.Observed, observed.DocStatus);
        Assert.Equal(EQtyStatus.QtyObserved, observed.QtyStatus);
        Assert.Equal(500, observed.GenLdItems.Where(i => i.Account.ID == debit.ID).Sum(i => i.Debit));
        Assert.Equal(500, observed.GenLdItems.Where(i => i.Account.ID == credit.ID).Sum(i => i.Credit));

        observed.DownToDraft();
        var draft = CPersistable.GetX<CInvDoc>(doc.ID);
        Assert.Equal(EDocStatus.Draft, draft.DocStatus);
        Assert.Equal(EQtyStatus.QtyConfirm, draft.QtyStatus);
        Assert.Empty(draft.GenLdItems);
    }
}
