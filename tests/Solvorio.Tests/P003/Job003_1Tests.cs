// 003.1: a manual journal voucher: made by the book manager, lines added, validated, saved with its ledger lines,
// copied by number and found again.
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P009;
using Xunit;

namespace Solvorio.Tests.P003;

[Collection("Program")]
public class Job003_1Tests
{
    // The account and sub-ledger groups that the book's tests put their ledgers and parties under, made once: a root
    // takes a code of one digit more every few roots, so tests that make roots on every run would run out of codes.
    internal static CAccount Group() => CPersistable.Get<CAccount>(Condition.Merge("{0}.Parent is null", Condition.Make("{0}.Name", "Book tests")))
        ?? New(CKernelMgr.AccountFactory.NewNode(null));

    internal static CSubSb SubSbGroup() => CPersistable.Get<CSubSb>(Condition.Merge("{0}.Parent is null", Condition.Make("{0}.Name", "Book tests")))
        ?? New(CSubSb.New(null, false));

    static T New<T>(T node) where T : CPersistable, Solvorio.Tree.ITreeNode
    {
        node.Name = "Book tests";
        node.Save();
        return node;
    }

    // A new ledger (a node under parent, by default the group) named name.
    internal static CAccount Ledger(string name, CAccount parent = null)
    {
        var ledger = CKernelMgr.AccountFactory.NewNode(parent ?? Group());
        ledger.Name = name + " " + Guid.NewGuid().ToString("N")[..8];
        ledger.Save();
        return ledger;
    }

    // A party: a new sub-ledger leaf under the group.
    internal static CSubSb Party(string name, CAccount account = null)
    {
        var party = CSubSb.New(SubSbGroup(), true);
        party.Name = name + " " + Guid.NewGuid().ToString("N")[..8];
        if (account != null)
            party.AddAccount(account);
        party.Save();
        return party;
    }

    // Two leaf accounts under a new ledger of the group.
    internal static (CAccount debit, CAccount credit) Accounts(string tag)
    {
        var ledger = Ledger("BL" + tag);
        var accounts = new CAccount[2];
        for (int i = 0; i < 2; i++)
        {
            accounts[i] = CKernelMgr.AccountFactory.NewLeaf(ledger);
            accounts[i].Name = "BA" + i + tag;
            accounts[i].Save();
        }
        return (accounts[0], accounts[1]);
    }

    // Signed in, with the fiscal year of date open and current.
    internal static void Open(string date)
    {
        Job009_5Tests.SignIn();
        Job009_2Tests.OpenYear(date);
        CKernelMgr.Instance().CurrentYear = CFYear.Get(date);
    }

    // A new journal dated date (default today) debiting one account and crediting the other with amount.
    internal static CJournal NewJournal(CAccount debit, CAccount credit, double amount, string date = null)
    {
        date ??= CalrenorDateTime.ShamsiToday();
        Open(date);
        var journal = CBookMgr.Instance().GetNewJournal(date);
        foreach (var (account, d, c) in new[] { (debit, amount, 0.0), (credit, 0.0, amount) })
        {
            var item = journal.NewItem(false);
            item.Account = account;
            item.Debit = d;
            item.Credit = c;
            item.Dsc = "J " + account.Name;
            journal.AddItem(item);
        }
        return journal;
    }

    [Fact]
    public void Job003_1()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (debit, credit) = Accounts(tag);
        var journal = NewJournal(debit, credit, 1500);
        Assert.Equal((int)EJournalError.None, journal.Validate(true, new DBSession(false, true)));
        journal.Save();

        var saved = CPersistable.GetX<CJournal>(journal.ID);
        Assert.Equal(2, saved.Items.Count);
        Assert.Equal(1500, saved.Amount);
        Assert.Contains(saved.GenLdItems, l => l.Account.ID == debit.ID && l.Debit == 1500);
        Assert.Contains(saved.GenLdItems, l => l.Account.ID == credit.ID && l.Credit == 1500);

        CKernelMgr.Instance().UpToConfirm(saved);
        Assert.Equal(EDocStatus.Confirm, Job009_2Tests.StatusOf(journal));

        var copy = CJournal.MakeCopy(CFYear.Get(journal.DocDate), journal.DocNo);
        Assert.NotEqual(journal.DocNo, copy.DocNo);
        Assert.Equal(saved.Items.Select(i => (i.Account.ID, i.Debit, i.Credit)).OrderBy(x => x.ID), copy.Items.Select(i => (i.Account.ID, i.Debit, i.Credit)).OrderBy(x => x.ID));
        copy.Save();

        var found = CJournal.SearchJournalsAsync(Condition.MakeNumeric("{0}.ID", journal.ID)).Result;
        Assert.Equal(journal.DocNo, Assert.Single(found).DocNo);
        Assert.Contains(CBookMgr.GetJournals(journal.DocDate, journal.DocDate, journal.DocNo, journal.DocNo, 0).Cast<CGenericDoc>(), d => d.ID == journal.GenericDoc.ID);
    }

    // Printed in account order (the print order setting not by row), a journal gives its debit line before its credit
    // line, though the credit line is its first row.
    [Fact]
    public void Job003_1_PrintOrder()
    {
        var (debit, credit) = Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = NewJournal(debit, credit, 60);
        foreach (var item in journal.Items)
            item.RowNo = item.Credit > 0 ? 1 : 2;
        journal.Save();
        var order = CKernelMgr.Instance().DocPrintOrder;
        try
        {
            CKernelMgr.Instance().DocPrintOrder = EPrintOrder.Account;
            Assert.Equal(new[] { debit.ID, credit.ID }, CBookMgr.Instance().GetRptJournalsData(Condition.MakeNumeric("{0}.Journal", journal.ID)).Select(i => i.Account.ID));
        }
        finally
        {
            CKernelMgr.Instance().DocPrintOrder = order;
        }
    }

    // An unbalanced journal is reported, posts no ledger lines and is not confirmed; an empty one and a second journal
    // of a number are refused.
    [Fact]
    public void Job003_1_Validation()
    {
        var (debit, credit) = Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = NewJournal(debit, credit, 200);
        journal.Items.First(i => i.Credit > 0).Credit = 150;
        Assert.Equal((int)EJournalError.NotBalanced, journal.Validate2(true));
        journal.Save();
        Assert.Empty(CPersistable.GetX<CJournal>(journal.ID).GenLdItems);
        Assert.Contains("موازنه نيست", Assert.ThrowsAny<Exception>(() => CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CJournal>(journal.ID))).ToString());
        Assert.Equal(EDocStatus.Draft, Job009_2Tests.StatusOf(journal));

        var empty = CBookMgr.Instance().GetNewJournal(journal.DocDate);
        Assert.Contains(CJournal.GetErrorMessage(EJournalError.NoItem), Assert.ThrowsAny<Exception>(() => empty.Save()).Message);
        var twin = NewJournal(debit, credit, 10, journal.DocDate);
        twin.DocNo = journal.DocNo;
        Assert.Throws<DocNoExistException>(() => twin.Save());
    }
}
