// 021.4: persons made from sub-ledgers, the swap between real and legal person (a T-SQL batch run by stubs/SqlServer),
// and the province and city lookups in TTMS.mdb (Access through OleDb).
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Person;
using Xunit;

namespace Solvorio.Tests.P021;

[Collection("Program")]
public class Job021_4Tests
{
    // A sub-ledger group with one sub-ledger becomes a person group holding a person on that sub-ledger, named as it;
    // a second run finds both and makes nothing new.
    [Fact]
    public void Job021_4()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 8);
        var group = CSubSb.New(null, false);
        group.Name = "J214g" + id;
        group.Save();
        var sb = CSubSb.New(group, true);
        sb.FName = "J214";
        sb.LName = id;
        sb.Name = "J214 " + id;
        sb.Save();
        var alerts = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            var factory = CPersonMgr.PersonFactory;
            CPersonMgr.Instance().GeneratePersonFromSubSb(factory, new List<CSubSb> { group });
            CPersonMgr.Instance().GeneratePersonFromSubSb(factory, new List<CSubSb> { group });
            Assert.Empty(alerts);

            var leaf = Assert.Single(factory.GetLeafList(Condition.MakeNumeric("{0}.BizRef.SubSb", sb.ID)));
            Assert.Equal(group.ID, ((IPersonNode)leaf.Parent).SubSb.ID);
            Assert.Equal(EPersonType.Real, leaf.BizRef.PersonType);
            Assert.Equal(id, leaf.BizRef.LName);
            Assert.Single(factory.GetNodeList(Condition.MakeNumeric("{0}.SubSb", group.ID)));
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }
    }

    // A real person becomes a legal one named by its first and last name, and back again: the name moves between the
    // company name and the first name, and the person and its leaf get new versions.
    [Fact]
    public void Job021_4_ConvertPersonType()
    {
        var name = "J214c" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.PersonFactory, name);
        leaf.BizRef.LName = "L";
        leaf.Save();
        var version = CPersistable.Get<IPerson>(leaf.BizRef.ID).ObjVer;

        CPersonMgr.ConvertPersonType(leaf.BizRef.ID.ToString());
        var person = CPersistable.Get<IPerson>(leaf.BizRef.ID);
        Assert.Equal((EPersonType.Legal, name + " L", "", ""), (person.PersonType, person.CompanyName, person.FName, person.LName));
        Assert.Equal(version + 1, person.ObjVer);

        CPersonMgr.ConvertPersonType(leaf.BizRef.ID.ToString());
        person = CPersistable.Get<IPerson>(leaf.BizRef.ID);
        Assert.Equal((EPersonType.Real, "", name + " L"), (person.PersonType, person.CompanyName, person.FName));
    }

    // TTMS.mdb, shipped beside the program and read through OleDb (the Access stand-in), holds no provinces, cities or
    // tax offices (the tax office's lists are not in the repository): the lists stay empty and a city code falls back to
    // the one made from the state (Tehran, 10).
    [Fact]
    public void Job021_4_TTMS()
    {
        Assert.Empty(CPersonMgr.LoadOstanCitiesFromTTMS());
        Assert.Equal(new[] { "" }, CPersonMgr.GetTTMSOstanList(true));
        string stateCode = null;
        Assert.Equal("1001000", CPersonMgr.GetTTMSCityCode("", "", ref stateCode));
        Assert.Equal("10", stateCode);
        Assert.Empty(CPersonMgr.TtmsMaliatOffice);
    }
}
