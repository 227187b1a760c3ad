// 003.4: journal maintenance: an account changed in the journals of a period, lines of one journal briefed, an
// account turned into a sub-ledger of its parent, and journal numbers shifted.
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P003;

[Collection("Program")]
public class Job003_4Tests
{
    [Fact]
    public void Job003_4()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (debit, credit) = Job003_1Tests.Accounts(tag);
        var (other, _) = Job003_1Tests.Accounts(tag + "o");
        var journal = Job003_1Tests.NewJournal(debit, credit, 600);
        journal.Save();

        CBookMgr.Instance().ChangeJournalAccounts("", journal.DocDate, journal.DocDate, debit.ID, 0, 0, 0, 0, other.ID, 0, 0, 0, 0);
        var saved = CPersistable.GetX<CJournal>(journal.ID);
        Assert.Contains(saved.Items, i => i.Account.ID == other.ID && i.Debit == 600);
        Assert.DoesNotContain(saved.GenLdItems, l => l.Account.ID == debit.ID);
        Assert.Contains(saved.GenLdItems, l => l.Account.ID == other.ID && l.Debit == 600);

        var items = new List<IGenLdItem>(saved.Items);
        var extra = saved.NewItem(false);
        extra.Account = other;
        extra.Debit = 50;
        items.Add(extra);
        var brief = CBookMgr.Instance().BriefJournalItems(items, false);
        Assert.Equal(2, brief.Count);
        Assert.Contains(brief, i => i.Account.ID == other.ID && i.Debit == 650 && i.Dsc == CKernelMgr.Instance().GetBriefGenLdDsc(2));
        Assert.Contains(brief, i => i.Account.ID == credit.ID && i.Dsc == CKernelMgr.Instance().GetBriefGenLdDsc(1));

        var parent = CPersistable.GetX<CAccount>(credit.ID).Parent;
        var subSbRoot = CSubSb.New(Job003_1Tests.SubSbGroup(), false);
        subSbRoot.Name = "Conv " + tag;
        subSbRoot.Save();
        CBookMgr.Instance().CovertAcountToSubSb(credit, subSbRoot);
        Assert.False(CPersistable.Exist<CAccount>(Condition.MakeNumeric("{0}.ID", credit.ID)));
        saved = CPersistable.GetX<CJournal>(journal.ID);
        var moved = Assert.Single(saved.Items, i => i.Credit == 600);
        Assert.Equal(parent.ID, moved.Account.ID);
        Assert.Equal((credit.Name, subSbRoot.ID), (moved.SubSb.Name, moved.SubSb.Parent.ID));
    }

    // Only the sub-ledger changed in the journals of a period (no destination account): each line keeps its account.
    [Fact]
    public void Job003_4_SubSbOnly()
    {
        var (account, other) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        account.HasSubSb = true;
        account.Save();
        var (from, to) = (Job003_1Tests.Party("F", account), Job003_1Tests.Party("T", account));
        var journal = Job003_1Tests.NewJournal(account, other, 40);
        journal.Items.First(i => i.Account.ID == account.ID).SubSb = from;
        journal.Save();
        CBookMgr.Instance().ChangeJournalAccounts("", journal.DocDate, journal.DocDate, account.ID, from.ID, 0, 0, 0, 0, to.ID, 0, 0, 0);
        var moved = Assert.Single(CPersistable.GetX<CJournal>(journal.ID).Items, i => i.Debit == 40);
        Assert.Equal((account.ID, to.ID), (moved.Account.ID, moved.SubSb.ID));
    }

    // The numbers of the current year's journals from a number on move up by a count.
    [Fact]
    public void Job003_4_ShiftNos()
    {
        var (debit, credit) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(debit, credit, 10);
        journal.Save();
        CBookMgr.Instance().ShiftJournalNos(journal.DocNo, 3);
        Assert.Equal(journal.DocNo + 3, CPersistable.GetX<CJournal>(journal.ID).DocNo);
    }
}
