// 004.12: trees. 004 holds only the abstract tree types, so the test defines the smallest concrete tree as a part does
// (007's CEmployeePlace: one class for groups and leaves, and its CTreeFactory) and has HBFactory map it by adding the
// test assembly to HBFactory.AssemblyNames.
using System.Collections;
using Solvorio.Common;
using Solvorio.Tree;
using Xunit;

namespace Solvorio.Tests.P004;

public class Job004_12Node : CTree<Job004_12Node>
{
    public static Job004_12Node New(Job004_12Node parent, bool leaf, DBSession dbs)
    {
        var node = new Job004_12Node { IsLeaf = leaf };
        node.Init(parent, dbs);
        return node;
    }

    protected override Job004_12Node OnNewNode(object param) => new Job004_12Node();
    protected override Job004_12Node OnNewLeaf(object param) => new Job004_12Node { IsLeaf = true };
}

public class Job004_12Factory : CTreeFactory<Job004_12Node>
{
    public override string System => "TEST";
    public override Job004_12Node NewNode(object param, DBSession dbs) => Job004_12Node.New((Job004_12Node)param, false, dbs);
    public override Job004_12Node NewLeaf(object param, DBSession dbs) => Job004_12Node.New((Job004_12Node)param, true, dbs);
    public override Job004_12Node NewBiz(object param, DBSession dbs) => throw new NotSupportedException();
    public override void Test() { }
    public override object GetView(object param, EViewAction action) => throw new NotSupportedException();
}

public class Job004_12Wrapper(ITreeFactory<Job004_12Node> factory) : CTreeFactoryWrapper<Job004_12Node>(factory);

[Collection("Program")]
public class Job004_12Tests
{
    public Job004_12Tests()
    {
        var hb = HBFactory.Instance();
        if (hb.Config.GetClassMapping(typeof(Job004_12Node)) == null)
        {
            hb.AssemblyNames?.Add("Solvorio.Tests");
            hb.Connect(hb.ConnectionString());
        }
        DBOpr.DoNonQuerySQL("Update Job004_12Tree Set ParentID = Null");
        DBOpr.DoNonQuerySQL("Delete From Job004_12Tree");
    }

    static Job004_12Node Named(Job004_12Node node, string name)
    {
        node.Name = name;
        node.Save();
        return node;
    }

    class User : IUser
    {
        public int ID { get; set; }
        public string LoginName { get; set; }
        public string Name { get; set; }
        public string ClientInfo { get; set; }
        public bool IsAdmin => false;
        public bool IsSystemAdmin => false;
        public bool IsPermitted(string action) => true;
        public IList<ISystem> GetAdminSystems() => new List<ISystem>();
        public bool IsAdminOf(string system) => false;
    }

    // A root gets code 1, a child its parent's code and two digits, leaves and groups count on separately, a leaf given as
    // the parent stands for its own parent, and Path is the chain of IDs from the root, which the tree's check accepts.
    [Fact]
    public void Job004_12()
    {
        var factory = new Job004_12Factory();
        var root = Named(factory.NewNode(null), "ريشه");
        var group = Named(factory.NewNode(root), "گروه");
        var leaf1 = Named(factory.NewLeaf(group), "برگ 1");
        var leaf2 = Named(factory.NewLeaf(leaf1), "برگ 2");
        var group2 = Named(factory.NewNode(group), "گروه 2");
        Assert.Equal(new long[] { 1, 101, 10101, 10102, 10103 }, new[] { root, group, leaf1, leaf2, group2 }.Select(n => n.Code));
        Assert.Equal(group.ID, leaf2.Parent.ID);
        Assert.Equal($"{root.ID}/{group.ID}/{leaf2.ID}/", leaf2.Path);
        Job004_12Node.CheckTreeStructure(leaf2);

        Assert.Equal(new[] { root.ID }, factory.GetRootList().Select(n => n.ID));
        Assert.Equal(new[] { leaf1.ID, leaf2.ID }, factory.GetLeafList().Select(n => n.ID).Order());
        Assert.Equal(new[] { leaf1.ID, leaf2.ID, group2.ID }, group.GetAllChild(null).Select(n => n.ID).Order());
        var loaded = CPersistable.GetX<Job004_12Node>(group.ID);
        Assert.Equal(new[] { leaf1.ID, leaf2.ID, group2.ID }, loaded.Childs.Cast<Job004_12Node>().Select(n => n.ID).Order());
        Assert.True(CPersistable.Get<Job004_12Node>(leaf2.ID).IsChildOf(root));
    }

    // Moving a group rewrites the Path of its branch and its version; a move into its own branch is refused.
    [Fact]
    public void Job004_12_ChangeParent()
    {
        var factory = new Job004_12Factory();
        var root = Named(factory.NewNode(null), "ريشه");
        var a = Named(factory.NewNode(root), "الف");
        var b = Named(factory.NewNode(root), "ب");
        var leaf = Named(factory.NewLeaf(b), "برگ");

        b.ChangeParent(a, 0);
        var moved = CPersistable.Get<Job004_12Node>(leaf.ID);
        Assert.Equal($"{root.ID}/{a.ID}/{b.ID}/{leaf.ID}/", moved.Path);
        Assert.Equal(a.ID, moved.Parent.Parent.ID);
        Assert.Equal(b.ObjVer + 1, moved.Parent.ObjVer);
        Assert.Throws<CException>(() => a.ChangeParent(moved.Parent, 0));
    }

    // Through the tree-factory interface, as views and wrappers ask it, a one-class tree's biz list holds its leaves and it has
    // no orphan biz, each being a row of the tree; its light proxy list puts each row under its parent and carries the row's
    // comments.
    [Fact]
    public void Job004_12_Interface()
    {
        var factory = new Job004_12Factory();
        var root = Named(factory.NewNode(null), "ريشه");
        var leaf = factory.NewLeaf(root);
        leaf.Comments = "توضيح برگ";
        Named(leaf, "برگ");

        Assert.Contains(leaf.ID, ((ITreeFactory)factory).GetBizList(null, false).Cast<Job004_12Node>().Select(n => n.ID));
        Assert.Empty(((ITreeFactory)factory).GetOrphanBizList(null, false));
        Assert.Empty(((ITreeFactory)factory).GetOrphanBizListAsync(null, false).GetAwaiter().GetResult());
        var proxies = factory.GetTreeProxyList(null).Cast<CTreeProxy>().ToList();
        Assert.Equal(new[] { root.ID, leaf.ID }, proxies.Select(n => n.ID));
        Assert.Same(proxies[0], proxies[1].Parent);
        Assert.Equal("توضيح برگ", proxies[1].Comments);
    }

    // A user's roots (kept in UserParam, set through a wrapper as the program's views do) limit the tree they get to those
    // branches; a user without roots gets the whole tree.
    [Fact]
    public void Job004_12_UserRoots()
    {
        var factory = new Job004_12Factory();
        var wrapper = new Job004_12Wrapper(factory);
        var root = Named(factory.NewNode(null), "ريشه");
        var a = Named(wrapper.NewNode(root, null), "الف");
        var leaf = Named(wrapper.NewLeaf(a, null), "برگ");
        var b = Named(wrapper.NewNode(root, null), "ب");
        var limited = new User { LoginName = "job004_12" };
        try
        {
            wrapper.SetUserRootIDs(a.ID.ToString(), limited);
            Assert.Equal(a.ID.ToString(), factory.GetUserRootIDs(limited));
            Assert.True(wrapper.UserLimited(limited));
            Assert.True(wrapper.CanInjectOn(factory));
            Assert.False(wrapper.CanInjectOn(new Job004_12Wrapper(factory)));
            Assert.Equal(4, factory.GetTreeListForUser(new User { LoginName = "job004_12_all" }).Count);
            Assert.Equal(new[] { a.ID, leaf.ID }, ((IList)((ITreeFactory)wrapper).GetTreeListForUser(limited, null, true)).Cast<Job004_12Node>().Select(n => n.ID).Order());
        }
        finally
        {
            UserParam.DeleteUserParam("permission:roots of " + typeof(Job004_12Node), false);
        }
    }
}
