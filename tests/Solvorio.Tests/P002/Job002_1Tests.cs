// 002.1: asset cards with their group, property values and transfers between locations, holders and offices.
using Solvorio.AccessControl;
using Solvorio.Asset;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Xunit;

namespace Solvorio.Tests.P002;

[Collection("Program")]
public class Job002_1Tests
{
    /// <summary>
    /// A signed-in user who may confirm asset cards.
    /// </summary>
    internal static void SignIn()
    {
        _ = CAssetMgr.Instance();
        var mgr = AccessMgr.Instance();
        var user = CAppUser.New();
        user.LoginName = "a" + Guid.NewGuid().ToString("N")[..10];
        user.AddPermission(new CPermission { Action = mgr.CreateAction("ASSET", "OPR_ASSET_CONFIRM", "confirm", null) });
        user.Save();
        mgr.CurrentUser = user;
    }

    /// <summary>
    /// A leaf account under a ledger of its own, in the tests' account group.
    /// </summary>
    internal static CAccount Account(string name)
    {
        var ledger = Job003_1Tests.Ledger("L" + name);
        var account = CKernelMgr.AccountFactory.NewLeaf(ledger);
        account.Name = name;
        account.Save();
        return account;
    }

    /// <summary>
    /// A group (straight-line of 5 years unless told) with its accounts and one property, a location and a holder's
    /// sub-ledger.
    /// </summary>
    internal static (CAssetGroup, CAssetLocation, CSubSb) Setup(string tag, double value = 5, EDepreciationMethod method = EDepreciationMethod.Direct)
    {
        var group = CAssetGroup.New(null, true);
        group.Name = "G" + tag;
        group.DepreciationMethod = method;
        group.DepreciationValue = value;
        group.AssetAccount = Account("Asset" + tag);
        group.CumulativeDepreciationAccount = Account("Cumulative" + tag);
        group.DepreciationCostAccount = Account("Cost" + tag);
        group.Properties.Add(new CAssetProperty { AssetGroup = group, ValueIndex = 0, Name = "رنگ", Type = EAssetPropertyType.String, Length = 20 });
        group.Save();
        var location = CAssetLocation.New(null, true);
        location.Name = "L" + tag;
        location.Save();
        var holder = CKernelMgr.SubSbFactory.NewLeaf(null);
        holder.Name = "H" + tag;
        holder.Save();
        return (group, location, holder);
    }

    /// <summary>
    /// A confirmed card of the group, handed to the holder at the location on its usage date.
    /// </summary>
    internal static CAssetGood NewGood(string tag, CAssetGroup group, CAssetLocation location, CSubSb holder, string usageDate, double value = 1200)
    {
        var good = CAssetGood.New();
        good.Name = "A" + tag;
        good.PlakNo = "P" + tag;
        good.AssetGroup = group;
        good.AssetValue = value;
        good.GainDate = good.UsageDate = usageDate;
        good.Value0 = "سفيد";
        var trans = good.NewTrans();
        trans.Date = usageDate;
        trans.Responsible = holder;
        trans.Location = location;
        good.Trans.Add(trans);
        good.Save();
        good.SetSaveStatus(EAssetGoodSaveStatus.Confirm);
        return good;
    }

    [Fact]
    public async Task Job002_1()
    {
        SignIn();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Setup(tag);
        var office = CalrenorOther.RunWithDBSession(dbs => COrganization.New(null, false, "اداره " + tag, dbs));
        office.SubSbGroup = CKernelMgr.SubSbFactory.NewNode(null);
        office.SubSbGroup.Name = "O" + tag;
        office.SubSbGroup.Save();
        office.Locations.Add(location);
        office.Save();

        var good = NewGood(tag, group, location, holder, "1404/01/15");
        Assert.Equal("1409/01/15", good.ExpirationDate);
        Assert.Equal(1200, good.TotalValue);

        var second = CAssetLocation.New(null, true);
        second.Name = "L2" + tag;
        second.Save();
        var move = good.NewTrans();
        move.Date = "1404/03/01";
        move.Responsible = holder;
        move.Location = second;
        move.Organization = office;
        good.Trans.Add(move);
        good.Save();

        var saved = CAssetGood.GetByAssetNo(good.AssetNo);
        Assert.Equal(EAssetGoodSaveStatus.Confirm, saved.SaveStatus);
        Assert.Equal("سفيد", saved.Value0);
        Assert.Equal("رنگ", saved.AssetGroup.GetProperties(new DBSession()).Single().Name);
        Assert.Equal(location.ID, saved.GetLocation("1404/02/01").ID);
        Assert.Equal(second.ID, saved.LastLocation.ID);
        var row = Assert.Single(await CAssetGood.SearchAssetGoodsAsync("{0}.ID = " + good.ID, ""));
        Assert.Equal(second.Name, row.LocationName);
        Assert.Equal(holder.Name, row.ResponsibleName);
        Assert.Equal(office.UserGroup.ID, CPersistable.Get<COrganization>(office.ID).UserGroup.ID);

        // Group templates read from their XML file, a child linked to its parent by code.
        var code = Random.Shared.Next(1000, int.MaxValue / 2);
        var file = Path.GetTempFileName();
        File.WriteAllText(file, $"<ArrayOfCAssetGroupTemplate><CAssetGroupTemplate><Code>{code}</Code><Name>T{tag}</Name><Method>Direct</Method>" +
            $"<Cost>10</Cost></CAssetGroupTemplate><CAssetGroupTemplate><Code>{code + 1}</Code><ParentCode>{code}</ParentCode><Name>C{tag}</Name>" +
            "<Method>Descending</Method><Cost>25</Cost></CAssetGroupTemplate></ArrayOfCAssetGroupTemplate>");
        CAssetGroupTemplate.SaveFromXml(file);
        File.Delete(file);
        var child = Assert.Single(CAssetGroupTemplate.GetRootList().Single(t => t.Name == "T" + tag).GetChildList());
        Assert.Equal(("C" + tag, EDepreciationMethod.Descending, 25d), (child.Name, child.DepreciationMethod, child.DepreciationValue));
    }

    // What a card refuses: no usage date, no salvage value, a plate number another card has, deleting it once
    // confirmed; back in draft it is deleted with its transfers. A group has 30 property slots; an office needs a
    // sub-ledger group and a code of its own.
    [Fact]
    public void Job002_1_Refused()
    {
        SignIn();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Setup(tag);
        var good = NewGood(tag, group, location, holder, "1404/01/15");

        var twin = CAssetGood.New();
        twin.Name = "B" + tag;
        twin.PlakNo = good.PlakNo;
        twin.AssetGroup = group;
        twin.AssetValue = 100;
        twin.WastedValue = 0;
        var problems = twin.Validate(false);
        Assert.Contains("تاريخ استفاده وارد نشده است", problems);
        Assert.Contains("ارزش اسقاط وارد نشده است", problems);
        Assert.Contains(good.PlakNo, problems);

        Assert.Throws<Exception>(() => good.Delete());
        good = CPersistable.GetX<CAssetGood>(good.ID);
        good.SetSaveStatus(EAssetGoodSaveStatus.Draft);
        good.Delete();
        Assert.Null(CAssetGood.GetByAssetNo(good.AssetNo));
        Assert.False(CPersistable.Exist<CAssetTrans>(Condition.MakeNumeric("{0}.AssetGood", good.ID, true)));

        group.Properties.Add(new CAssetProperty { AssetGroup = group, ValueIndex = CAssetGroup.MaxPropertyCount, Name = "X", Length = 1 });
        Assert.ThrowsAny<Exception>(() => group.Save());

        COrganization Office(string name) => CalrenorOther.RunWithDBSession(dbs => COrganization.New(null, false, name, dbs));
        var office = Office("اداره " + tag);
        Assert.Contains("سرگروه", Assert.Throws<Exception>(() => office.Save()).Message);
        office.SubSbGroup = CKernelMgr.SubSbFactory.NewNode(null);
        office.SubSbGroup.Name = "O" + tag;
        office.SubSbGroup.Save();
        office.Save();
        var copy = Office("اداره " + tag + "2");
        copy.SubSbGroup = office.SubSbGroup;
        copy.Code = office.Code;
        Assert.Throws<CException>(() => copy.Save());
    }
}
