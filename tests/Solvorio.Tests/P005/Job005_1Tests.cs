// 005.1: a sale contract with lines, a bill of materials, a complement and a bond.
using Solvorio.Common;
using Solvorio.Contract;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Solvorio.Tests.P008;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P005;

[Collection("Program")]
public class Job005_1Tests
{
    // A good of the trade parts' goods (on the inventory's goods tree, kept in a new stock).
    internal static ISaleGood SaleGood(string tag) => (ISaleGood)Job008_1Tests.Good(Job008_1Tests.Stock(tag), tag);

    // A saved contract with a customer, one line (10 x 200, 5% insurance), one BOM line (4 of the good) and its
    // deduction percents.
    internal static CContract NewContract(string tag, out IGood good)
    {
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        CContractMgr.Instance();
        var customer = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, "C" + tag);
        customer.Save();
        good = SaleGood(tag);
        var contract = CContract.New();
        contract.Customer = customer.BizRef;
        contract.SubSb = customer.BizRef.SubSb;
        contract.ContractCode = tag;
        contract.PreRcvPercent = 10;
        contract.PerformancePercent = 5;
        contract.ContractTaxPercent = 3;
        var item = contract.NewItem();
        item.Good = good;
        item.Unit = good.Unit;
        item.InputQty = 10;
        item.UnitAmount = 200;
        item.InsurePercent = 5;
        contract.Items.Add(item);
        contract.BOMItems = new BindingSet<CContractBOMItem>();
        var bom = contract.NewBOMItem();
        bom.Good = good;
        bom.Unit = good.Unit;
        bom.Qty = 4;
        contract.Save();
        return contract;
    }

    // Listed with its payable amount; a line's pack count is kept; in progress, a complement of 3 more raises the line to 13 and keeps the first
    // terms (tax percent, a prepayment of its own) as the initial copy, and deleting it puts them back; a bond is kept
    // on the contract.
    [Fact]
    public void Job005_1()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var contract = NewContract(tag, out var good);
        var proxy = Assert.Single(CContract.GetContractProxies("{0}.ContractCode='" + tag + "'"));
        Assert.Equal(2000, proxy.PayableAmount);
        Assert.Equal(200, CPersistable.GetX<CContract>(contract.ID).PreRcvAmount);

        var packing = new CPacking { Name = "P" + tag };
        packing.Save();
        contract.Items.Single().Packing = packing;
        contract.Items.Single().PackCount = 2;
        contract.ContractStatus = EContractStatus.InProgress;
        contract.PreRcvAmount = 150;
        contract.Save();
        Assert.Equal(2, CPersistable.GetX<CContract>(contract.ID).Items.Single().PackCount);
        var complement = contract.NewComplement();
        var more = complement.NewItem();
        more.Good = good;
        more.Unit = good.Unit;
        more.InputQty = 3;
        more.UnitAmount = 200;
        complement.Items.Add(more);
        complement.Save();
        var grown = CPersistable.GetX<CContract>(contract.ID);
        Assert.Equal(13, Assert.Single(grown.Items).InputQty);
        Assert.Equal((3.0, 150.0), (grown.ContractTaxPercent, grown.PreRcvAmount));
        Assert.NotNull(grown.InitialCopy);
        Assert.Single(grown.GetComplements());

        complement.Delete();
        var back = CPersistable.GetX<CContract>(contract.ID);
        Assert.Equal(10, Assert.Single(back.Items).InputQty);
        Assert.Null(back.InitialCopy);

        if (CPersistable.Get<CBondUsage>("Order By {0}.Title") == null)
            new CBondUsage { Title = "Tender" }.Save();
        var bond = back.NewBond();
        bond.BondNo = tag;
        bond.Date = back.DocDate;
        bond.Bank = "B" + tag;
        bond.Amount = 500;
        bond.Save();
        Assert.Single(back.GetBonds());
        Assert.Equal(4, Assert.Single(back.GetContractBOMStatusItems()).FinalQty);
    }
}
