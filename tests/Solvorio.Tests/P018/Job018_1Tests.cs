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

        var rcv = CTreasuryMgr.Instance().NewRcv();
        rcv.SubSb = party;
        var item = rcv.NewRcvSbjItem(sbj, party);
        item.Amount = 1000;
        rcv.AddSbjItem(item);
        var cash = CKernelMgr.Instance().RcvPayDocFactory(rcv, method);
        cash.Amount = 1000;
        rcv.AddDocItem(cash);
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
        CRcv Receipt(CRcvPayMethod method, double paid)
        {
            var rcv = CTreasuryMgr.Instance().NewRcv();
            rcv.SubSb = party;
            var item = rcv.NewRcvSbjItem(sbj, party);
            item.Amount = 1000;
            rcv.AddSbjItem(item);
            var cash = CKernelMgr.Instance().RcvPayDocFactory(rcv, method);
            cash.Amount = paid;
            rcv.AddDocItem(cash);
            return rcv;
        }

        var unbalanced = Receipt(Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cashAccount), 600);
        unbalanced.Save();
        var saved = CPersistable.GetX<CRcv>(unbalanced.ID);
        Assert.False(saved.Balanced);
        Assert.Empty(saved.GenLdItems);

        var wrongSide = Receipt(Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.General, cashAccount), 1000);
        Assert.Contains("مجاز نمي باشد", Assert.ThrowsAny<Exception>(() => wrongSide.Save()).Message);
        Assert.True(wrongSide.IsNew);
    }
}
