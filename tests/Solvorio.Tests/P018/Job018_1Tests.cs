// 018.1: receipt and payment documents of the treasury, their subject trees and the ledger lines they post.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Treasury;
using Xunit;

namespace Solvorio.Tests.P018;

[Collection("Program")]
public class Job018_1Tests
{
    // A party's sub-ledger under an account that takes sub-ledgers, in the book tests' group.
    internal static (CAccount, CSubSb) Party(string tag)
    {
        var account = CKernelMgr.AccountFactory.NewLeaf(Job003_1Tests.Ledger("TL" + tag));
        account.Name = "TA" + tag;
        account.HasSubSb = true;
        account.Save();
        return (account, Job003_1Tests.Party("TP" + tag, account));
    }

    // A receipt subject (a leaf under a new group) that posts to account.
    internal static CRcvSbj RcvSubject(string tag, CAccount account)
    {
        var group = CRcvSubjectFactory.Instance().NewNode(null);
        group.Name = "RG" + tag;
        group.Save();
        var sbj = CRcvSubjectFactory.Instance().NewLeaf(group);
        sbj.Name = "RS" + tag;
        sbj.Account = account;
        sbj.Save();
        return sbj;
    }

    // A receipt method of the given kind that posts to account.
    internal static CRcvPayMethod Method(string tag, ERcvPayMethodSide side, ERcvPayMethodType type, CAccount account)
    {
        var method = new CRcvPayMethod { Side = side, MethodType = type, Dsc = type + " " + side + " " + tag, Account = account };
        method.Save();
        return method;
    }

    // A receipt made by the treasury manager from party for the subject, of amount, with one line of method for paid
    // (by default the amount); not saved.
    internal static (CRcv, CRcvPayDoc) NewReceipt(CSubSb party, CRcvSbj sbj, CRcvPayMethod method, double amount, double? paid = null)
    {
        var rcv = CTreasuryMgr.Instance().NewRcv();
        rcv.SubSb = party;
        var item = rcv.NewRcvSbjItem(sbj, party);
        item.Amount = amount;
        rcv.AddSbjItem(item);
        var line = CKernelMgr.Instance().RcvPayDocFactory(rcv, method);
        line.Amount = paid ?? amount;
        rcv.AddDocItem(line);
        return (rcv, line);
    }

    // A receipt made by the treasury manager: a subject line for the party and a cash line of the same amount. Saved,
    // it credits the subject's account for the party and debits the cash method's account.
    [Fact]
    public void Job018_1()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Party(tag);
        var (cashAccount, _) = Job003_1Tests.Accounts(tag);
        var sbj = RcvSubject(tag, account);
        var method = Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cashAccount);

        var (rcv, _) = NewReceipt(party, sbj, method, 1000);
        rcv.Save();

        var saved = CPersistable.GetX<CRcv>(rcv.ID);
        Assert.Equal(1000, saved.DocAmount);
        Assert.Contains(saved.GenLdItems, l => l.Account.ID == cashAccount.ID && l.Debit == 1000);
        Assert.Contains(saved.GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Credit == 1000);
    }

    // A receipt whose lines do not balance is saved with no ledger lines, and a payment method is refused on a
    // receipt.
    [Fact]
    public void Job018_1_Rules()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Party(tag);
        var (cashAccount, _) = Job003_1Tests.Accounts(tag);
        var sbj = RcvSubject(tag, account);

        var (unbalanced, _) = NewReceipt(party, sbj, Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cashAccount), 1000, 600);
        unbalanced.Save();
        var saved = CPersistable.GetX<CRcv>(unbalanced.ID);
        Assert.False(saved.Balanced);
        Assert.Empty(saved.GenLdItems);

        var (wrongSide, _) = NewReceipt(party, sbj, Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.General, cashAccount), 1000);
        Assert.Contains("مجاز نمي باشد", Assert.ThrowsAny<Exception>(() => wrongSide.Save()).Message);
        Assert.True(wrongSide.IsNew);
    }

    // Merging one receipt subject into another moves the receipt lines that name it, with the merge note added to
    // their comments, and deletes it.
    [Fact]
    public void Job018_1_Merge()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Party(tag);
        var (cashAccount, _) = Job003_1Tests.Accounts(tag);
        var src = RcvSubject(tag, account);
        var dst = RcvSubject(tag + "d", account);
        var (rcv, _) = NewReceipt(party, src, Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cashAccount), 50);
        var item = rcv.RcvSbjItems.Single();
        item.Comments = "line";
        rcv.Save();

        CRcvSubjectFactory.Instance().Merge(src, dst, "merged");

        var moved = CPersistable.Get<CRcvSbjItem>(item.ID);
        Assert.Equal(dst.ID, moved.Sbj.ID);
        Assert.Equal("line merged", moved.Comments);
        Assert.Null(CPersistable.Get<CRcvSbj>(src.ID));
    }
}
