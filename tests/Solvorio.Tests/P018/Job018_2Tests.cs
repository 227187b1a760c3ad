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

        var permit = CTreasuryMgr.Instance().NewPayPermit();
        permit.SubSb = party;
        var line = permit.NewItem();
        line.Sbj = sbj;
        line.Amount = 500;
        line.ItemNo = 1;
        permit.Items.Add(line);
        permit.Save();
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
}
