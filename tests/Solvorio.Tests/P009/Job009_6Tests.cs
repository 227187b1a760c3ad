// 009.6: cheques received and paid: a cheque taken on a receipt or payment and the events that move it.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Treasury;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_6Tests
{
    // A ledger account that takes sub-ledgers, and a party's sub-ledger under it.
    internal static (CAccount, CSubSb) Party(string tag)
    {
        var ledger = CKernelMgr.AccountFactory.NewNode(null);
        ledger.Name = "PL" + tag;
        ledger.Save();
        var account = CKernelMgr.AccountFactory.NewLeaf(ledger);
        account.Name = "PA" + tag;
        account.HasSubSb = true;
        account.Save();
        var party = CKernelMgr.SubSbFactory.NewLeaf(null);
        party.Name = "Party" + tag;
        party.AddAccount(account);
        party.Save();
        return (account, party);
    }

    // The document that carries a party's cheques: the treasury's receipt (018) or payment.
    static CRcvPay Carrier(CSubSb party, bool rcv)
    {
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        CRcvPay doc = rcv ? CTreasuryMgr.Instance().NewRcv(CalrenorDateTime.ShamsiToday()) : CTreasuryMgr.Instance().NewPay(CalrenorDateTime.ShamsiToday());
        doc.SubSb = party;
        return doc;
    }

    // A cheque received from a party is collected into a bank account: the cheque is stored as collected and the
    // collection debits the bank ledger for the account and credits the cheque method's account for the party.
    [Fact]
    public void Job009_6()
    {
        Job009_5Tests.SignIn();
        Job009_2Tests.OpenYear(CalrenorDateTime.ShamsiToday());
        var tag = Guid.NewGuid().ToString("N")[..8];
        var bankLedger = Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Party(tag);
        var method = new CRcvPayMethod { Side = ERcvPayMethodSide.Rcv, MethodType = ERcvPayMethodType.Chq, Dsc = "RcvChq " + tag, Account = account };
        method.Save();
        var rcv = Carrier(party, true);
        var chq = (CChq)CKernelMgr.Instance().RcvPayDocFactory(rcv, method);
        chq.DocNo = "77";
        chq.DueDate = rcv.DocDate;
        chq.Amount = 1000;
        rcv.GenericDoc.DocItems.Add(chq);
        rcv.SetDocNoDocDate();
        rcv.Save();

        var collect = new CChqCollect { Chq = chq, SubSb = bank, RefDoc = rcv.GenericDoc, DocDate = rcv.DocDate };
        collect.SetDocNoDocDate();
        collect.Save();

        Assert.Equal(ERcvPayDocDueableStatus.Collect, CPersistable.Get<CChq>(chq.ID).Status);
        Assert.Contains(collect.GenLdItems, l => l.Account.ID == bankLedger.ID && l.SubSb.ID == bank.ID && l.Debit == 1000);
        Assert.Contains(collect.GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Credit == 1000);
    }

    // Paid cheques take the next free sheets of their cheque book; under number control a used or out-of-book number
    // is refused. Drawing a cheque marks it drawn, also in the cheque book up to the draw's date, and undoing the draw
    // returns it to paid.
    [Fact]
    public void Job009_6_PayChq()
    {
        Job009_5Tests.SignIn();
        Job009_2Tests.OpenYear(CalrenorDateTime.ShamsiToday());
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Party(tag);
        var method = new CRcvPayMethod { Side = ERcvPayMethodSide.Pay, MethodType = ERcvPayMethodType.Chq, Dsc = "PayChq " + tag, Account = account };
        method.Save();
        var deck = CPersistable.GetX<CBankAccount>(bank.ID).ChqDecks.Single();
        var mgr = CKernelMgr.Instance();
        var control = Param.GetParam("ControlChqNo");
        Param.SetParam("ControlChqNo", "1");
        try
        {
            var pay = Carrier(party, false);
            CPayChq NewChq(CFinDoc doc)
            {
                var chq = (CPayChq)mgr.RcvPayDocFactory(doc, method);
                chq.ChqDeck = deck;
                chq.DueDate = doc.DocDate;
                chq.Amount = 300;
                doc.GenericDoc.DocItems.Add(chq);
                chq.OfferDocNo();
                return chq;
            }
            var first = NewChq(pay);
            Assert.Equal(new[] { "101", "102" }, new[] { first.DocNo, NewChq(pay).DocNo });
            pay.SetDocNoDocDate();
            pay.Save();
            Assert.Equal(103, deck.GetFirstUseableChqNo(null));
            var other = NewChq(Carrier(party, false));
            other.DocNo = "101";
            Assert.NotEmpty(other.ValidateDocNo());
            other.DocNo = "200";
            Assert.NotEmpty(other.ValidateDocNo());

            var draw = new CPayChqDraw { Chq = first, SubSb = bank, RefDoc = pay.GenericDoc, DocDate = pay.DocDate };
            draw.SetDocNoDocDate();
            draw.Save();
            Assert.Equal(ERcvPayDocDueableStatus.Collect, CPersistable.Get<CPayChq>(first.ID).Status);
            Assert.Single(mgr.GetPayChq(Condition.MakeNumeric("{0}.ID", first.ID), draw.DocDate, (int)ERcvPayDocDueableStatus.Collect));
            mgr.CancelLastPayEvent(CPersistable.GetX<CPayChq>(first.ID));
            Assert.Equal(ERcvPayDocDueableStatus.InCash, CPersistable.Get<CPayChq>(first.ID).Status);
        }
        finally
        {
            Param.SetParam("ControlChqNo", control);
        }
    }
}
