// 018.2: payment permits: a confirmed permit's lines are paid by a payment made from them.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Treasury;
using Xunit;

namespace Solvorio.Tests.P018;

[Collection("Program")]
public class Job018_2Tests
{
    // A payment subject (a leaf under a new group) that posts to account; with subjectClass its lines carry that
    // kind of subject document.
    internal static CPaySbj PaySubject(string tag, CAccount account, string subjectClass = null)
    {
        var group = CPaySubjectFactory.Instance().NewNode(null);
        group.Name = "PG" + tag;
        group.Save();
        var sbj = CPaySubjectFactory.Instance().NewLeaf(group);
        sbj.Name = "PS" + tag;
        sbj.Account = account;
        sbj.PaySubjectClass = subjectClass;
        sbj.Save();
        return sbj;
    }

    // A payment to party of amount for the subject, paid by one line of method (not saved); its line is returned.
    internal static (CPay, CRcvPayDoc) NewPayment(CSubSb party, CPaySbj sbj, CRcvPayMethod method, double amount)
    {
        var pay = CTreasuryMgr.Instance().NewPay(CalrenorDateTime.ShamsiToday());
        pay.SubSb = party;
        var item = pay.NewPaySbjItem(sbj, party);
        item.Amount = amount;
        pay.AddSbjItem(item);
        var line = CKernelMgr.Instance().RcvPayDocFactory(pay, method);
        line.Amount = amount;
        pay.AddDocItem(line);
        return (pay, line);
    }

    // A saved permit for party with one line of amount for the subject.
    internal static CPayPermitItem Permit(CSubSb party, CPaySbj sbj, double amount)
    {
        var permit = CTreasuryMgr.Instance().NewPayPermit();
        permit.SubSb = party;
        var line = permit.NewItem();
        line.Sbj = sbj;
        line.Amount = amount;
        line.ItemNo = 1;
        permit.Items.Add(line);
        permit.Save();
        return line;
    }

    // A permit of 500 for a party is saved and confirmed; the payment made from its line takes the party and the
    // amount, and once it is saved with a cash line the permit counts the 500 as paid.
    [Fact]
    public void Job018_2()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Job018_1Tests.Party(tag);
        var (cashAccount, _) = Job003_1Tests.Accounts(tag);
        var sbj = PaySubject(tag, account, typeof(CPayPermitItem).FullName);
        var method = Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.General, cashAccount);

        var line = Permit(party, sbj, 500);
        var permit = line.PayPermit;
        CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CPayPermit>(permit.ID));

        var pay = CTreasuryMgr.Instance().NewPay("", new[] { line.ID });
        var item = Assert.Single(pay.PaySbjItems);
        Assert.Equal(party.ID, pay.SubSb.ID);
        Assert.Equal(500, item.Amount);
        var cash = CKernelMgr.Instance().RcvPayDocFactory(pay, method);
        cash.Amount = 500;
        pay.AddDocItem(cash);
        pay.Save();

        var saved = CPersistable.GetX<CPayPermit>(permit.ID);
        Assert.Equal(500, saved.SavePaidAmount);
        Assert.Equal(0, saved.RemainedAmount);
        Assert.Contains(CPersistable.GetX<CPay>(pay.ID).GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Debit == 500);
    }

    // A draft permit gives no payment, nor does a line whose subject is not a permit subject; once a payment is
    // made from a confirmed permit, the permit cannot go back to draft.
    [Fact]
    public void Job018_2_Rules()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Job018_1Tests.Party(tag);
        var (cashAccount, _) = Job003_1Tests.Accounts(tag);
        var method = Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.General, cashAccount);

        var line = Permit(party, PaySubject(tag, account, typeof(CPayPermitItem).FullName), 400);
        Assert.Contains("پيش نويس", Assert.ThrowsAny<Exception>(() => CTreasuryMgr.Instance().NewPay("", new[] { line.ID })).Message);
        var plain = Permit(party, PaySubject(tag + "p", account), 400);
        CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CPayPermit>(plain.PayPermit.ID));
        Assert.Contains("جزييات مجوز", Assert.ThrowsAny<Exception>(() => CTreasuryMgr.Instance().NewPay("", new[] { plain.ID })).Message);

        CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CPayPermit>(line.PayPermit.ID));
        var pay = CTreasuryMgr.Instance().NewPay("", new[] { line.ID });
        var cash = CKernelMgr.Instance().RcvPayDocFactory(pay, method);
        cash.Amount = 400;
        pay.AddDocItem(cash);
        pay.Save();
        Assert.Contains("پيش نويس", Assert.ThrowsAny<Exception>(() => CKernelMgr.Instance().DownToDraft(CPersistable.GetX<CPayPermit>(line.PayPermit.ID))).ToString());
        Assert.Equal(EDocStatus.Confirm, CPersistable.Get<CPayPermit>(line.PayPermit.ID).DocStatus);
    }
}
