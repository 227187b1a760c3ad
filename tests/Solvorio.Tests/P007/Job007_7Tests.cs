// 007.7: employees imported from a spreadsheet (with their month's days and daily wage), completed from the tax
// system's text file, and read back from the insurance list's DBF files.
using System.Text;
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_7Tests
{
    [Fact]
    public void Job007_7()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var (cycle, _, _) = Job007_3Tests.Setup(tag);
        var no = ++Job007_1Tests.lastNo;
        var insureNo = (10000000 + no % 90000000).ToString();
        var ssn = Job007_1Tests.NationalCode(no);
        var row = new[] { "1", insureNo, "F" + tag, "L" + tag, "D" + tag, "44", "تهران", "تهران", "1370/01/01", "مرد", "ايراني",
            cycle.WageDoc.StartDate, "", "", ssn, no.ToString(), "T" + tag, "0211234", "تهران", "", "", "", "", "", "30", "4000000", "0" };
        var file = Path.Combine(Path.GetTempPath(), "employees" + tag + ".csv");
        File.WriteAllText(file, string.Join(",", Enumerable.Range(0, 27).Select(i => "c" + i)) + "\n" + string.Join(",", row) + "\n", new UTF8Encoding(true));
        var errors = new List<TextValue>();
        Assert.Equal(1, CHumanMgr.Instance().ReadEmployeeFromExcelFile(file, errors, false, null, false, null));
        Assert.Empty(errors);
        var employee = CEmployee.LoadBySSN(ssn, false);
        Assert.Equal("F" + tag, employee.FName);
        Assert.Equal(no, employee.EmployeeNo);
        var payRow = cycle.GetEmployeeCycles().Single(x => x.Employee.ID == employee.ID);
        Assert.Equal(30, payRow.Values[CBaseItemHelper.GetIndex("Bmrk")]);
        Assert.Equal("T" + tag, payRow.EmployeeTitleText);
        // A second import of the same sheet adds no one.
        Assert.Equal(0, CHumanMgr.Instance().ReadEmployeeFromExcelFile(file, errors, false, null, false, null));

        // The tax system's file fills what the employee lacks (the postal code, the exemption), by the national code.
        WageParam.SetParam("ExemptionType", 1, "ExemptionType1");
        var noExemption = CPersistable.Get<CEmployee>(employee.ID);
        noExemption.ExemptionType = null;
        noExemption.Save();
        var line = string.Join(",", new[] { "1", ssn, "F", "L", "D", "13700101", "44", "تهران", "0", "2", insureNo, "", "1", "103", "103",
            "1234567890", "تهران", "13", "T", "1", "14000101", "", "" });
        Assert.Equal(1, CHumanMgr.Instance().ReadEmployeeFromTaxFile1403Onwards(new[] { line }));
        Assert.Equal("1234567890", CEmployee.LoadBySSN(ssn, false).PostalCode);
        Assert.Equal(WageParam.Get("ExemptionType", 1).ID, CEmployee.LoadBySSN(ssn, false).ExemptionType?.ID);

        // The insurance list's DBF files as 007.6 writes them: the work shop is found again by its number and contract
        // number, and each employee, found by its insurance number, takes back the file's names and sex (changed here
        // since), an Iranian as nationality.
        var (shop, workers, shopFile) = Job007_6Tests.InsuranceFiles(cycle, tag);
        var changed = CPersistable.Get<CEmployee>(employee.ID);
        changed.FName = "F" + tag;
        changed.Sex = EGender.Female;
        changed.Save();
        var noStartDate = new List<CEmployee>();
        Assert.Equal(3, CHumanMgr.Instance().ReadEmployeeFromInsureFile(shopFile, workers, noStartDate, false, null, false));
        Assert.Empty(noStartDate);
        var read = CPersistable.Get<CEmployee>(employee.ID);
        Assert.Equal("علي", read.FName);
        Assert.Equal("کاظمي " + no, read.LName);
        Assert.Equal(EGender.Male, read.Sex);
        Assert.False(read.Foreign);
        Assert.Equal(shop.ID, cycle.GetEmployeeCycles().Single(x => x.Employee.ID == employee.ID).WorkShop.ID);

        // A blank nationality cell, as the insurance list leaves an Iranian's, imports a native employee.
        var blankNo = ++Job007_1Tests.lastNo;
        row[1] = (10000000 + blankNo % 90000000).ToString();
        row[10] = "";
        row[14] = Job007_1Tests.NationalCode(blankNo);
        row[15] = blankNo.ToString();
        File.WriteAllText(file, string.Join(",", Enumerable.Range(0, 27).Select(i => "c" + i)) + "\n" + string.Join(",", row) + "\n", new UTF8Encoding(true));
        Assert.Equal(1, CHumanMgr.Instance().ReadEmployeeFromExcelFile(file, errors, false, null, false, null));
        Assert.False(CEmployee.LoadBySSN(row[14], false).Foreign);
    }
}
