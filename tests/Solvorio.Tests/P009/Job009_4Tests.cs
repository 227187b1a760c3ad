// 009.4: fiscal years, their calendar and the account lock dates. CKernelMgr.NewFYear opens the year after the last
// one; saving it numbers its days for the ledger vouchers.
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_4Tests
{
    // The year is taken away again (with its days), so each run opens the same one.
    [Fact]
    public void Job009_4()
    {
        var mgr = CKernelMgr.Instance();
        var prev = mgr.GetLastFYear();
        var fy = mgr.NewFYear();
        fy.Save();
        try
        {
            Assert.Equal(fy.ID, mgr.GetLastFYear().ID);
            var mid = CalrenorDateTime.AddDay(fy.StartDate, 100);
            Assert.Equal(fy.ID, CFYear.Get(mid).ID);
            Assert.Equal(1, CKernelMgr.CalendarLoadByDate(fy.StartDate).GenLdNo);
            Assert.Equal(101, CKernelMgr.CalendarLoadByDate(mid).GenLdNo);
            Assert.Null(CKernelMgr.CalendarLoadByDate(CalrenorDateTime.AddDay(fy.EndDate, 1)));
            if (prev != null)
            {
                Assert.Equal(prev.ID, mgr.GetPreviousYear(fy).ID);
                Assert.Equal(fy.ID, mgr.GetNextYear(prev).ID);
                Assert.Equal(prev.ID, CFYear.Get(CalrenorDateTime.AddDay(fy.StartDate, -1)).ID);
            }
        }
        finally
        {
            CalrenorOther.DoWithDBISession(s =>
            {
                s.CreateQuery("delete from CCalendar c where c.FYear = :y").SetParameter("y", fy).ExecuteUpdate();
                fy.Delete(s);
            });
        }
    }

    // Lock dates are kept for accounts that have one; every leaf account is listed, the others with no date.
    [Fact]
    public void Job009_4_AccountLockDate()
    {
        var saved = UserParam.GetDefaultParam("AccountLockDate");
        var ledger = CKernelMgr.AccountFactory.NewNode(null);
        ledger.Name = "J4 " + Guid.NewGuid().ToString("N")[..8];
        ledger.Save();
        var locked = CKernelMgr.AccountFactory.NewLeaf(ledger);
        locked.Name = ledger.Name + " L";
        locked.Save();
        var open = CKernelMgr.AccountFactory.NewLeaf(ledger);
        open.Name = ledger.Name + " O";
        open.Save();
        try
        {
            var date = CalrenorDateTime.ShamsiToday();
            AccountLockDate.Save(new List<AccountLockDate> { new() { Account = locked, Date = date }, new() { Account = open } });
            var list = AccountLockDate.GetList();
            Assert.Equal(date, list.Single(a => a.ID == locked.ID).Date);
            Assert.Null(list.Single(a => a.ID == open.ID).Date);
        }
        finally
        {
            UserParam.SetDefaultParam("AccountLockDate", saved);
        }
    }
}
