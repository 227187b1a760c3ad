// 007.6: the bank's wage file (Bank Melli's layout) and a user-defined disk file of a computed month, the two text
// files of the tax list, the insurance list of a work shop and its two DBF files.
using System.Text;
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Kernel;
using Solvorio.Resource;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_6Tests
{
    [Fact]
    public void Job007_6()
    {
        foreach (var (key, index) in new[] { ("Countries", 103), ("ExemptionType", 1), ("ServiceTypes2", 13), ("EmploymentTypes3", 1),
                     ("WorkPlaces2", 1), ("Exceptions", 1), ("Vehicles", 1), ("Furnitures", 1), ("InsuranceTypes", 2), ("StudyDegrees", 3) })
            WageParam.SetParam(key, index, key + index);
        var tag = Guid.NewGuid().ToString("N")[..6];
        var (cycle, first, second) = Job007_3Tests.Setup(tag);
        var accounts = new Dictionary<int, string>();
        foreach (var e in new[] { first, second })
        {
            var employee = CPersistable.Get<CEmployee>(e.ID);
            employee.AccountNo = accounts[e.ID] = "9" + employee.EmployeeNo.ToString("D9");
            employee.Degree = WageParam.Get("StudyDegrees", 3);
            employee.Save();
        }
        Job007_3Tests.Compute(cycle);
        CHumanMgr.Instance().CurrentWageCycle = cycle;
        var jmp = CBaseItemHelper.GetItem("JmP");

        var dir = Path.Combine(Path.GetTempPath(), "wage" + tag);
        Directory.CreateDirectory(dir);
        var file = CBankWageFile.New(dir);
        file.DataSource = CHumanMgr.Instance().RptBankFileData(jmp, cycle, "", null, first.EmployeeNo, second.EmployeeNo, true);
        file.BanksSelectedTab = "tpMeli";
        file.MeliBranchCode = "12";
        file.MeliOrganCode = "345";
        file.MeliStageCode = "1";
        Assert.Equal(295000000, file.AmountSum);
        var written = file.Save();
        var lines = File.ReadAllLines(written);
        Assert.Equal(3, lines.Length);
        Assert.Equal(CalrenorString.StrZero(295000000.0, 15), lines[0].Substring(22, 15));
        Assert.Equal("00001" + CalrenorString.StrZero(accounts[first.ID], 13) + CalrenorString.StrZero(145000000.0, 15), lines[1][..33]);

        // A disk file of fixed-width columns: employee number and net pay.
        var disk = CWageDisk.New();
        disk.Name = "D" + tag;
        disk.FixedColumnWidth = true;
        disk.WageCycle = cycle;
        var no = disk.NewColumn();
        no.VarName = "EmployeeNo";
        no.Width = 10;
        var pay = disk.NewColumn();
        pay.VarName = "JmP";
        pay.Width = 12;
        disk.Columns.Add(no);
        disk.Columns.Add(pay);
        disk.Save();
        var diskFile = Path.Combine(dir, "disk.txt");
        var diskLines = CHumanMgr.Instance().RptDiskWageCycle(CPersistable.GetX<CWageDisk>(disk.ID), diskFile, first.EmployeeNo, second.EmployeeNo, "");
        Assert.Equal(2, diskLines.Count);
        Assert.Contains("145000000", diskLines[0]);
        // Separated columns: an empty first field (the loan's file number, without a due) keeps its separator.
        var separated = CWageDisk.New();
        separated.Name = "S" + tag;
        separated.SeparatorChar = ',';
        separated.WageCycle = cycle;
        var fileNo = separated.NewColumn();
        fileNo.VarName = "FileNo";
        var number = separated.NewColumn();
        number.VarName = "EmployeeNo";
        separated.Columns.Add(fileNo);
        separated.Columns.Add(number);
        separated.Save();
        var separatedLines = CHumanMgr.Instance().RptDiskWageCycle(CPersistable.GetX<CWageDisk>(separated.ID), Path.Combine(dir, "separated.txt"),
            first.EmployeeNo, second.EmployeeNo, "");
        Assert.Equal("," + first.EmployeeNo, separatedLines[0]);

        // The tax list's files: one line an employee, its columns 7 to 39 from the tax formula rows.
        var rows = cycle.GetEmployeeCycles();
        var (people, amounts) = CHumanMgr.Instance().GetWageTaxFiles(rows, null, false);
        var peopleLines = new StreamReader(people).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, peopleLines.Length);
        Assert.Contains(first.SSN, peopleLines[0]);
        var amountLines = new StreamReader(amounts).ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, amountLines.Length);

        // The insurance list of the work shop's insured rows, and its DBF files: the workers' and the work shop's, the
        // Persian text in Iran System (visual order, letter forms), read back field by field as the import reads them.
        var (shop, workers, shopFile) = InsuranceFiles(cycle, tag);
        var insured = CHumanMgr.Instance().RptInsuranceDataAsync(shop, "", WageParam.Get("InsuranceTypes", 2), false, false).GetAwaiter().GetResult();
        Assert.Equal(new[] { first.EmployeeNo, second.EmployeeNo }, insured.Item1.Select(x => x.EmployeeNo));
        var mgr = CHumanMgr.Instance();
        Assert.Equal(2, mgr.getRecCount(workers));
        Assert.Equal(new byte[] { 0xFC, 0xF3, 0xE4 }, Encoding.GetEncoding(1256).GetBytes(mgr.getStringField("w", workers, 1, 6))[^3..]);
        Assert.Equal("علي", mgr.getStringField("w", workers, 1, 6).sinatowin().Trim());
        Assert.Equal("کاظمي " + first.EmployeeNo, mgr.getStringField("w", workers, 1, 7).sinatowin().Trim());
        Assert.Equal("مرد", mgr.getStringField("w", workers, 2, 13).sinatowin().Trim());
        Assert.Equal("30", mgr.getStringField("w", workers, 2, 18).Trim());
        Assert.Equal("کارگاه " + tag, mgr.getStringField("k", shopFile, 1, 2).sinatowin().Trim());
        Assert.Equal("2", mgr.getStringField("k", shopFile, 1, 10).Trim());
        Assert.Equal("012", mgr.getStringField("k", shopFile, 1, 23).Trim());
    }

    /// <summary>
    /// A work shop (with a contract number) of the cycle's rows, all insured, each employee a man named in Persian, and
    /// the insurance list's two DBF files (workers, work shop) that RptTaxFileAsync writes for it.
    /// </summary>
    internal static (CWorkShop, byte[], byte[]) InsuranceFiles(CWageCycle cycle, string tag)
    {
        WageParam.SetParam("InsuranceTypes", 2, "InsuranceTypes2");
        var shop = new CWorkShop { WorkShopNo = "W" + tag, WorkShopName = "کارگاه " + tag, EmployerName = "شرکت نمونه", PeymanNo = "012" };
        shop.Save();
        foreach (var row in cycle.GetEmployeeCycles())
        {
            var employee = CPersistable.Get<CEmployee>(row.Employee.ID);
            employee.InsureNo = (10000000 + employee.EmployeeNo % 90000000).ToString();
            employee.InsuranceType = WageParam.Get("InsuranceTypes", 2);
            employee.FName = "علی";
            employee.LName = "کاظمی " + employee.EmployeeNo;
            employee.Sex = EGender.Male;
            employee.Save();
            row.WorkShop = shop;
            row.HasInsure = true;
            row.Save();
        }
        var (workers, shopFile) = CHumanMgr.Instance().RptTaxFileAsync(shop, "", WageParam.Get("InsuranceTypes", 2), false, false, 7, null, false).GetAwaiter().GetResult();
        return (shop, workers.ToArray(), shopFile.ToArray());
    }
}
