// 001.6: the dashboard registry shows the logged-in user the items it may see and has chosen; CUserRoots keeps a
// user's tree roots; AddDocKindCondition narrows a filter to the branches the user may see; the activity-log side view
// lists the log of one object.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Tree;
using Xunit;

namespace Solvorio.Tests.P001;

[Collection("Program")]
public class Job001_6Tests
{
    // The tree the test's CUserRoots look at: the permission actions. Only the tree lookups are used.
    class ActionFactory : CTreeFactory<CAction>
    {
        public override string System => "ACCESSCONTROL";
        public override CAction NewLeaf(object param, DBSession dbs) => throw new NotSupportedException();
        public override CAction NewNode(object param, DBSession dbs) => throw new NotSupportedException();
        public override CAction NewBiz(object param, DBSession dbs) => throw new NotSupportedException();
        public override IList<CAction> GetBizList(DBSession dbs, object param = null, bool cache = true) => throw new NotSupportedException();
        public override Task<IList<CAction>> GetBizListAsync(DBSession dbs, object param = null, bool cache = true) => throw new NotSupportedException();
        public override void Test() { }
        public override object GetView(object param, EViewAction action) => null;
        public override string GetViewDataConditionMaker(IView view, object param) => null;
        public override object GetViewData(IView view, object param) => null;
        public override Task<object> GetViewDataAsync(IView view, object param) => Task.FromResult<object>(null);
    }

    [Fact]
    public async Task Job001_6()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        var mgr = AccessMgr.Instance();
        var root = mgr.CreateAction("J6" + id, "J6" + id, "Job001_6");
        var chart = mgr.CreateAction("J6" + id, "CHART_" + id, "chart", root, true);
        var sales = mgr.CreateAction("J6" + id, "SALES_" + id, "sales", root, true);
        var user = CAppUser.New();
        user.LoginName = "j6" + id;
        user.AddPermission(new CPermission { Action = chart });
        user.Save();
        mgr.CurrentUser = user;
        user.ResetPassword("secret");
        Assert.Equal(0, mgr.Login(user.LoginName, "secret", true).Item1);

        // Dashboard: SALES_ is not granted; an item without an action is; the user shows the chart only.
        var items = new[] { chart.Name, sales.Name, "CLOCK_" + id }.Select(n => new DashboardItem { Name = n, Title = n }).ToList();
        items.ForEach(Dashboard.Instance().RegisterItem);
        Assert.Equal(new[] { chart.Name, "CLOCK_" + id }, Dashboard.Instance().GetPermittedItems().Select(i => i.Name).Where(n => n.EndsWith(id)));
        UserParam.SetUserParam("Dashboard", $"'{chart.Name}','{sales.Name}'", user.LoginName);
        Assert.Equal(new[] { chart.Name }, Dashboard.Instance().VisibleItems.Select(i => i.Name));

        // Tree roots: ids that are not numbers are dropped, nodes and leaves may be roots; the tree's factory keeps
        // the current user's roots.
        var factory = new ActionFactory();
        var roots = new CUserRoots { Factory = factory, User = user, RootIDs = $"{root.ID}, x,{sales.ID}", DefaultID = chart.ID.ToString() };
        Assert.Equal($"{root.ID},{sales.ID}", roots.RootIDs);
        Assert.Equal($"{root.Name} , {sales.Name}", roots.RootNames);
        Assert.Equal(chart.Name, roots.DefaultName);
        factory.SetUserRootIDs(roots.RootIDs);
        Assert.Equal(roots.RootIDs, factory.GetUserRootIDs(user));

        // Activity log of one object.
        Log.AddLog("ACCESSCONTROL", null, null, null, "log " + id, ELogAction.Update, user.ID);
        var logs = (IList<Log>)await new FormFieldCollection().AddLogsSideView(user.ID, 0).GetMasterDataAsync();
        Assert.Equal(new[] { "log " + id }, logs.Select(l => l.Description));
        Assert.Equal(ELogAction.Update, logs[0].Action);
    }

    // With a second branch in use, a user without ACCESS_DOCKIND is kept to branch one; once granted, no condition
    // is added.
    [Fact]
    public void Job001_6_DocKind()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        var mgr = AccessMgr.Instance();
        var access = mgr.CreateAction("ACCESSCONTROL", "ACCESS_DOCKIND", "branch two", null, true);
        var user = Job001_1Tests.NewUser("j6d" + id, "secret");
        var used = Param.GetParam("UsedDocKind", false);
        Param.SetParam("UsedDocKind", "3");
        try
        {
            Assert.Equal(0, mgr.Login(user.LoginName, "secret", true).Item1);
            Assert.Equal("(g.Branch = 1 And (g.DocKind = 1))", "g.Branch = 1".AddDocKindCondition("g.DocKind"));
            Assert.False(mgr.DocKindVisible);

            mgr.CurrentUser.AddPermission(new CPermission { Action = access });
            mgr.CurrentUser.Save();
            Assert.Equal(0, mgr.Login(user.LoginName, "secret", true).Item1);
            Assert.Equal(3, mgr.AllowedDocKind());
            Assert.True(mgr.DocKindVisible);
            Assert.Equal("g.Branch = 1", "g.Branch = 1".AddDocKindCondition("g.DocKind"));
        }
        finally
        {
            Param.SetParam("UsedDocKind", used);
        }
    }
}
