// 009.3: ledger vouchers. A financial document's ledger lines take the voucher header (CGenLd) of their date and kind
// from CKernelMgr.GetGenLd, numbered as the calendar numbers the day (kinds one and three share a header, branch two
// has its own); a balanced set is kept with the document, and an unbalanced one stops the confirm.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_3Tests
{
    internal static CAccount NewAccount(CAccount ledger)
    {
        var account = CKernelMgr.AccountFactory.NewLeaf(ledger);
        account.Name = "J3 " + Guid.NewGuid().ToString("N")[..8];
        account.Save();
        return account;
    }

    internal static CAccount NewLedger()
    {
        var group = CKernelMgr.AccountFactory.NewNode(null);
        group.Name = "J3 " + Guid.NewGuid().ToString("N")[..8];
        group.Save();
        var ledger = CKernelMgr.AccountFactory.NewNode(group);
        ledger.Name = group.Name + " L";
        ledger.Save();
        return ledger;
    }

    [Fact]
    public void Job009_3()
    {
        var ledger = NewLedger();
        var doc = Job009_2Tests.NewDoc();
        try
        {
            var dbs = new DBSession();
            try
            {
                doc.AddGenLdItem(dbs.Session, NewAccount(ledger), null, null, null, null, 250, 0, "J3");
                doc.AddGenLdItem(dbs.Session, NewAccount(ledger), null, null, null, null, 0, 250, "J3");
                Assert.True(doc.GenericDoc.ChkGenldItems(dbs.Session));
                doc.GenericDoc.Save(dbs.Session);
                dbs.Commit();
            }
            finally
            {
                dbs.Close();
            }

            var items = CPersistable.GetList<CGenLdItem>(Condition.MakeNumeric("{0}.GenericDoc", doc.ID));
            Assert.Equal(2, items.Count);
            Assert.Equal(items[0].GenLd.ID, items[1].GenLd.ID);
            var genLd = CPersistable.Get<CGenLd>(items[0].GenLd.ID);
            Assert.Equal(doc.DocDate, genLd.Date);
            Assert.Equal(CKernelMgr.CalendarLoadByDate(doc.DocDate).GenLdNo, genLd.GenLdNo);
            Assert.Equal(genLd.ID, CGenLd.LoadByDate(doc.DocDate, EDocKind.Three).ID);
            var branch2 = CalrenorOther.RunWithDBISession(s => CKernelMgr.Instance().GetGenLd(doc.DocDate, EDocKind.Two, s));
            Assert.NotEqual(genLd.ID, branch2.ID);
            Assert.Equal(EDocKind.Two, branch2.DocKind);
        }
        finally
        {
            doc.Delete();
        }
    }

    // A debit with no credit: the confirm refuses it and leaves the document a draft.
    [Fact]
    public void Job009_3_Unbalanced()
    {
        var ledger = NewLedger();
        var doc = Job009_2Tests.NewDoc();
        try
        {
            CalrenorOther.DoWithDBISession(s => doc.AddGenLdItem(s, NewAccount(ledger), null, null, null, null, 80, 0, "J3"));
            Assert.Contains("موازنه", Assert.Throws<CException>(() => CKernelMgr.Instance().UpToConfirm(doc)).Message);
            Assert.Equal(EDocStatus.Draft, doc.DocStatus);
        }
        finally
        {
            doc.Delete();
        }
    }

    // Reversing a line moves its currency amount with its base amount: a debit of 100 (5 in currency) becomes a
    // credit of 100 (5 in currency).
    [Fact]
    public void Job009_3_Reverse()
    {
        var item = new CGenLdItem { Debit = 100, DebitCurrencyAmount = 5 };
        item.Reverse();
        Assert.Equal(100, item.Credit);
        Assert.Equal(-5, item.CurrencyAmount);
    }
}
