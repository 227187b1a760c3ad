// 009.9: the party base record: its id, economic and postal code checks, and its save, which brings its SubSb
// (detail account) in line with it; the cities of the stored parties are listed.
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_9Tests
{
    static CBasePerson NewPerson(string lName)
    {
        var subSb = CKernelMgr.SubSbFactory.NewLeaf(null);
        subSb.Name = "J9 " + Guid.NewGuid().ToString("N")[..8];
        subSb.Code = Random.Shared.NextInt64(1_000_000_000, 9_999_999_999);
        return new CBasePerson { PersonType = EPersonType.Real, FName = "Ali", LName = lName, SubSb = subSb };
    }

    [Fact]
    public void Job009_9()
    {
        var person = NewPerson("J9 " + Guid.NewGuid().ToString("N")[..8]);
        person.SSN = "0012345679";
        person.EconomicalCode = "0012345679";
        person.PostalCode = "1234567890";
        person.City = "J9 city " + person.LName;
        Assert.True(person.ValidateSSN());
        Assert.True(person.ValidateEconomyCode());
        Assert.True(person.ValidatePostalCode());
        person.Save();

        var subSb = CPersistable.Get<CSubSb>(person.SubSb.ID);
        Assert.Equal(person.Name, subSb.Name);
        Assert.Equal("0012345679", subSb.SSN);
        Assert.Equal(ESubSbPersonType.Real, subSb.PersonType);
        Assert.Equal("1234567890", subSb.PostalCode);
        Assert.Equal(person.ID, CPersistable.Get<CBasePerson>(person.ID).ID);
        Assert.Contains(person.City, CBasePerson.GetCityList());

        // A second person of the same name gets a numbered SubSb name.
        var twin = NewPerson(person.LName);
        twin.Save();
        Assert.Equal(person.Name + " (2)", CPersistable.Get<CSubSb>(twin.SubSb.ID).Name);
    }

    // The checks follow the person's type: a legal person's id has 11 digits; an all-zero id fails, unless empty ids
    // of the full length are let through.
    [Fact]
    public void Job009_9_Validations()
    {
        var person = new CBasePerson { PersonType = EPersonType.Real, SSN = "0012345678", PostalCode = "0123456789" };
        Assert.False(person.ValidateSSN());
        Assert.False(person.ValidatePostalCode());
        person.SSN = "0000000000";
        Assert.False(person.ValidateSSN());
        Assert.True(person.ValidateSSN(true));
        person.SSN = "0012345679";
        person.PersonType = EPersonType.Legal;
        Assert.False(person.ValidateSSN());
        Assert.False(person.ValidateEconomyCode());
    }
}
