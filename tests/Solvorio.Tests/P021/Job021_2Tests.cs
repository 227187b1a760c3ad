// 021.2: subscription numbers of persons, and the sale agent and cashier that CPersonMgr finds for the user who logs in.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Person;
using Solvorio.Tests.P001;
using Xunit;

namespace Solvorio.Tests.P021;

[Collection("Program")]
public class Job021_2Tests
{
    // A cashier and a sale agent carry the login names of users; at a user's login the manager's session hook makes them
    // the current ones (sale agents only when they are in use and tied to users).
    [Fact]
    public void Job021_2()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 8);
        var mgr = CPersonMgr.Instance();
        var cashier = Job021_1Tests.NewPerson(CPersonMgr.CashierFactory, "J212c" + id);
        cashier.BizRef.LoginName = Job001_1Tests.NewUser("j212c" + id, "secret").LoginName;
        cashier.Save();
        var agent = Job021_1Tests.NewPerson(CPersonMgr.AgentFactory, "J212a" + id);
        agent.BizRef.LoginName = Job001_1Tests.NewUser("j212a" + id, "secret").LoginName;
        agent.Save();
        Assert.False(CPersistable.Exist<Solvorio.Kernel.IPerson>(Condition.Merge(
            Condition.Make("{0}.SubscriptionNo", cashier.BizRef.SubscriptionNo), "{0}.ID <> " + cashier.BizRef.ID, true)));

        AccessMgr.Instance().Login(cashier.BizRef.LoginName, "secret", true);
        Assert.Equal(cashier.BizRef.ID, mgr.CurrentCashier.ID);
        AccessMgr.Instance().Login(agent.BizRef.LoginName, "secret", true);
        Assert.Null(mgr.CurrentSaleAgent);
        try
        {
            Param.SetParam("UseSaleAgent", "1");
            Param.SetParam("ISaleAgentUseUser", "1");
            AccessMgr.Instance().Login(agent.BizRef.LoginName, "secret", true);
            Assert.Equal(agent.BizRef.ID, mgr.CurrentSaleAgent.ID);
        }
        finally
        {
            Param.SetParam("UseSaleAgent", "0");
            Param.SetParam("ISaleAgentUseUser", "0");
        }
    }

    // A person saved with the number of an older person gets the first free number after a taken one.
    [Fact]
    public void Job021_2_TakenNumber()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 8);
        var older = Job021_1Tests.NewPerson(CPersonMgr.PersonFactory, "J212o" + id);
        older.Save();
        var newer = Job021_1Tests.NewPerson(CPersonMgr.PersonFactory, "J212n" + id);
        newer.BizRef.SubscriptionNo = older.BizRef.SubscriptionNo;
        newer.Save();

        var no = int.Parse(newer.BizRef.SubscriptionNo);
        Assert.NotEqual(older.BizRef.SubscriptionNo, newer.BizRef.SubscriptionNo);
        Assert.True(no == 1 || CPersistable.Exist<Solvorio.Kernel.IPerson>(Condition.Make("{0}.SubscriptionNo", (no - 1).ToString())));
    }
}
