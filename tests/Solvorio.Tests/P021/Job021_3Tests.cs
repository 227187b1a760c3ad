// 021.3: persons imported from spreadsheet rows (PersonExcelHandler) and exported as the arrays the callers write to Excel.
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Person;
using Xunit;

namespace Solvorio.Tests.P021;

[Collection("Program")]
public class Job021_3Tests
{
    // A new row makes a customer with a sub-ledger under the chosen group; the same row again matches it. The export puts
    // the customer in the real persons' sheet under the headers.
    [Fact]
    public void Job021_3()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 8);
        CPersonMgr.Instance();
        var group = CSubSb.New(null, false);
        group.Name = "J213 " + id;
        group.Save();
        var row = new PersonExcelItemDto { RowIndex = 1, Name = "J213" + id, LName = "Imported", Mobile = "09120000000" };
        var customers = CPersonMgr.CustomerFactory;
        IPersonLeaf leaf;

        // The host shows the import's closing alert.
        var alerts = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            PersonExcelHandler.Save(new List<PersonExcelItemDto> { row }, customers, out var errors, out var statuses, false, true, false, group);
            Assert.Empty(errors);
            Assert.Equal(new[] { "سطر1:جديد;" }, statuses);
            Assert.StartsWith("ثبت شد : ", alerts.Single());
            leaf = Assert.Single(customers.GetLeafList(Condition.Make("{0}.BizRef.FName", row.Name)));
            Assert.Equal(group.ID, leaf.BizRef.SubSb.Parent.ID);

            row.RowIndex = 2;
            PersonExcelHandler.Save(new List<PersonExcelItemDto> { row }, customers, out errors, out statuses, false, true, false, group);
            Assert.Equal(new[] { "سطر2:مطابقت داده شد;" }, statuses);
            Assert.Single(customers.GetLeafList(Condition.Make("{0}.BizRef.FName", row.Name)));
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }

        var sheets = ExportPersonToExcel.CreatePersonExcelData(new List<string> { leaf.BizRef.ID.ToString() }, true);
        Assert.Equal(2, sheets.RowReal);
        Assert.Equal("نام مشتری", sheets.DataReal[0, 5]);
        Assert.Equal(row.Name, sheets.DataReal[1, 5]);
        Assert.Equal("09120000000", sheets.DataReal[1, 10]);
        Assert.Equal("", sheets.DataReal[1, 27]);
    }

    // The kernel's export by condition goes through the person handler: an inactive person is marked in the inactive
    // column, an active one is not.
    [Fact]
    public void Job021_3_InactiveColumn()
    {
        var id = Guid.NewGuid().ToString("N").Substring(0, 8);
        CPersonMgr.Instance();
        var idle = Job021_1Tests.NewPerson(CPersonMgr.VendorFactory, "J213i" + id);
        idle.IsIdle = true;
        idle.BizRef.IsIdle = true;
        idle.Save();
        var active = Job021_1Tests.NewPerson(CPersonMgr.VendorFactory, "J213a" + id);
        active.Save();

        var data = PersonToExcelData.CreatePeronsExcelData(CPersonMgr.VendorFactory, Condition.MakeLike("{0}.BizRef.FName", id));
        Assert.Equal(3, data.RowReal);
        var rows = Enumerable.Range(1, 2).ToDictionary(i => (string)data.DataReal[i, 5], i => data.DataReal[i, 27]);
        Assert.Equal("1", rows[idle.BizRef.FName]);
        Assert.Equal("", rows[active.BizRef.FName]);
    }
}
