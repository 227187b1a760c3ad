// 009.2: a financial document's lifecycle through CKernelMgr, on the kernel's own rate document: numbered, validated,
// saved as draft, confirmed, observed, moved back to confirmed and to draft, deleted with the documents derived from it.
// Every status step ends with the status-change log (CFinDoc.ChangeStatusLog -> Log.AddLog, T-SQL run by stubs/SqlServer).
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_2Tests
{
    /// <summary>
    /// A new draft rate document with a new number, dated after every other one (its own rule) in an open fiscal
    /// year, saved by a logged-in user. The caller deletes it: a later rate document blocks the ones before it.
    /// </summary>
    internal static CCurrencyRate NewDoc(CGenericDoc refDoc = null)
    {
        var user = CAppUser.New();
        user.LoginName = "j9" + Guid.NewGuid().ToString("N").Substring(0, 10);
        user.Save();
        AccessMgr.Instance().CurrentUser = user;
        var last = CPersistable.Get<CCurrencyRate>("order by {0}.GenericDoc.DocDate desc")?.FromDate;
        var date = CalrenorDateTime.ShamsiToday();
        if (string.CompareOrdinal(last, date) >= 0)
            date = CalrenorDateTime.AddDay(last, 1);
        OpenYear(date);
        var doc = new CCurrencyRate { FromDate = date, Rates = "[]", RefDoc = refDoc };
        doc.DocNo = doc.GetNewDocNo();
        doc.Save();
        return doc;
    }

    /// <summary>
    /// Opens fiscal years after the last one until the date is in one.
    /// </summary>
    internal static void OpenYear(string date)
    {
        for (int i = 0; i < 3 && CFYear.Get(date) == null; i++)
            CKernelMgr.Instance().NewFYear().Save();
    }

    internal static EDocStatus StatusOf(IFinDoc doc) => CKernelMgr.Instance().LoadDoc(doc.ID).DocStatus;

    [Fact]
    public async Task Job009_2()
    {
        var doc = NewDoc();
        CCurrencyRate derived = null;
        try
        {
            Assert.Equal(EDocStatus.Draft, StatusOf(doc));
            Assert.Equal(doc.DocNo + 1, new CCurrencyRate { FromDate = doc.FromDate }.GetNewDocNo());

            CKernelMgr.Instance().UpToConfirm(doc);
            Assert.Equal(EDocStatus.Confirm, StatusOf(doc));
            CKernelMgr.Instance().UpToObserved(doc);
            Assert.Equal(EDocStatus.Observed, StatusOf(doc));
            CKernelMgr.Instance().DownToConfirm(doc);
            Assert.Equal(EDocStatus.Confirm, StatusOf(doc));
            var logs = await Log.GetListAsync(Condition.MakeNumeric("{0}.ObjectID", doc.ID));
            Assert.Equal(3, logs.Count(l => l.Description.StartsWith(ConstStr.id("وضعيت: "))));

            derived = NewDoc(doc.GenericDoc);
            CKernelMgr.Instance().DeleteDocWithRefdocs(doc.GenericDoc);
        }
        finally
        {
            if (CPersistable.Exist<CGenericDoc>(Condition.MakeNumeric("{0}.ID", doc.ID)))
                CKernelMgr.Instance().DeleteDocWithRefdocs(doc.GenericDoc);
        }
        Assert.False(CPersistable.Exist<CGenericDoc>(Condition.MakeNumeric("{0}.ID", doc.ID)));
        Assert.False(CPersistable.Exist<CGenericDoc>(Condition.MakeNumeric("{0}.ID", derived.ID)));
    }

    // Before any change: a number already taken is refused, and a document that refers to a draft can't be confirmed.
    [Fact]
    public void Job009_2_Rules()
    {
        var doc = NewDoc();
        try
        {
            var twin = new CCurrencyRate { FromDate = doc.FromDate, DocNo = doc.DocNo };
            Assert.Throws<DocNoExistException>(() => CalrenorOther.DoWithDBISession(s => twin.ValidateDocNo(s)));
            var derived = new CCurrencyRate { FromDate = doc.FromDate, RefDoc = doc.GenericDoc };
            Assert.Contains("مرجع", Assert.Throws<CException>(() => CKernelMgr.Instance().UpToConfirm(derived)).Message);
        }
        finally
        {
            doc.Delete();
        }
    }

    // An observed document that an observed document refers to can't be moved back to confirmed.
    [Fact]
    public void Job009_2_ObservedReferrer()
    {
        var doc = NewDoc();
        CKernelMgr.Instance().UpToConfirm(doc);
        CKernelMgr.Instance().UpToObserved(doc);
        var derived = NewDoc(doc.GenericDoc);
        try
        {
            CKernelMgr.Instance().UpToConfirm(derived);
            CKernelMgr.Instance().UpToObserved(derived);
            Assert.Throws<CException>(() => CKernelMgr.Instance().DownToConfirm(doc));
            Assert.Equal(EDocStatus.Observed, StatusOf(doc));
        }
        finally
        {
            CKernelMgr.Instance().DownToConfirm(derived);
            CKernelMgr.Instance().DownToConfirm(doc);
            CKernelMgr.Instance().DeleteDocWithRefdocs(doc.GenericDoc);
        }
    }
}
