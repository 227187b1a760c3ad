// 010.1: retail sale documents through the market's document factory (014's MarketSaleDocFactory) and the price
// lists of customer groups.
using Solvorio.Common;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Tests.P006;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P010;

[Collection("Program")]
public class Job010_1Tests
{
    // A customer group and a customer each get a price list, found through the group and through the customer; another
    // list takes the group's place, none leaves the group without one, and a deleted customer takes its list along.
    [Fact]
    public Task Job010_1_CustomerPrices() => Job006_3Tests.WithUser(messages =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var factory = CPersonMgr.CustomerFactory;
        var group = factory.NewNode(null);
        group.Name = "G" + tag;
        group.Save();
        var customer = Job021_1Tests.NewPerson(factory, "C" + tag);
        customer.Parent = group;
        customer.Save();
        var list = Job006_3Tests.NewList("L" + tag);
        var own = Job006_3Tests.NewList("O" + tag);

        CCustomerSalePrice.SetSalePrice(group, list);
        CCustomerSalePrice.SetSalePrice(customer, own);
        Assert.Equal(list.ID, CCustomerSalePrice.GetSalePrice(group).ID);
        Assert.Equal(own.ID, CCustomerSalePrice.GetSalePrice(customer.BizRef).ID);
        var other = Job006_3Tests.NewList("M" + tag);
        CCustomerSalePrice.SetSalePrice(group, other);
        Assert.Equal(other.ID, CCustomerSalePrice.GetSalePrice(group).ID);
        Assert.Single(CPersistable.GetList<CCustomerSalePrice>("{0}.CustomerNode.ID=" + group.ID));

        CCustomerSalePrice.SetSalePrice(group, null);
        Assert.Null(CCustomerSalePrice.GetSalePrice(group));
        customer.Delete();
        Assert.Null(CCustomerSalePrice.GetSalePrice(customer.BizRef));
        return Task.CompletedTask;
    });
}
