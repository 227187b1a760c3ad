// 021.1: the person tree with roles: a person kept under the customer role through CPersonMgr's factory.
using Solvorio.Common;
using Solvorio.Person;
using Xunit;

namespace Solvorio.Tests.P021;

[Collection("Program")]
public class Job021_1Tests
{
    // A new person leaf under the factory's root; its sub-ledger is named as the program's person form names it.
    internal static IPersonLeaf NewPerson(IPersonFactory factory, string name)
    {
        var leaf = factory.NewLeaf(null);
        leaf.BizRef.FName = name;
        leaf.BizRef.SubSb.Name = name;
        return leaf;
    }

    // A customer is a person leaf under the root tagged ICustomer, with a sub-ledger of its own; the vendor tree does not
    // hold it.
    [Fact]
    public void Job021_1()
    {
        var name = "J211" + Guid.NewGuid().ToString("N").Substring(0, 8);
        CPersonMgr.Instance();
        var factory = CPersonMgr.CustomerFactory;
        var leaf = NewPerson(factory, name);
        leaf.Save();

        var found = Assert.Single(factory.GetLeafList(Condition.Make("{0}.BizRef.FName", name)));
        Assert.Equal(factory.RootNode.ID, found.Parent.ID);
        Assert.Contains("ICustomer", factory.RootNode.Tags);
        Assert.Equal(leaf.BizRef.ID, found.BizRef.ID);
        Assert.NotNull(found.BizRef.SubSb);
        Assert.Empty(CPersonMgr.VendorFactory.GetLeafList(Condition.Make("{0}.BizRef.FName", name)));
    }
}
