// 009.13: analysis-tree items read from Excel rows (AccountExcelHandler) and written back as Excel rows (AccountToExcelData).
using Solvorio.Kernel;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_13Tests
{
    // A row "code name" under a new root path becomes a root node and a place leaf; the leaf is then written as a row
    // whose path, code and name are what was read.
    [Fact]
    public void Job009_13()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var code = Random.Shared.NextInt64(100000, 999999);
        var items = new List<AccountExcelItemDto> { new() { RowIndex = 1, RootNodeName = "9" + code + " - R" + tag, Code = code.ToString(), Name = "P" + tag } };

        var alerts = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        List<CPlace> saved;
        try
        {
            saved = AccountExcelHandler.SaveAccounts<CPlace, CPlaceFactory>(items, CPlaceFactory.Instance(), out var errors, out _);
            Assert.Empty(errors);
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }
        Assert.StartsWith("ثبت شد", Assert.Single(alerts));
        var place = Assert.Single(saved);
        Assert.Equal("R" + tag, CPlace.Get<CPlace>(place.ID).Parent.Name);

        var rows = AccountToExcelData.CreatePlaceExcelData(false, new List<CPlace> { place });
        Assert.Equal(2, rows.Row);
        Assert.Contains("R" + tag, (string)rows.Data[1, 1]);
        Assert.Equal(place.Code, rows.Data[1, 4]);
        Assert.Equal("P" + tag, rows.Data[1, 5]);
    }

    // A legal party's row carries its card and IBAN numbers under their headers.
    [Fact]
    public void Job009_13_SubSbBankNumbers()
    {
        var party = CKernelMgr.SubSbFactory.NewLeaf(null);
        party.Name = "S" + Guid.NewGuid().ToString("N")[..8];
        party.PersonType = ESubSbPersonType.Legal;
        party.ExtraValsObject["BDCNs"] = "6037991234567890";
        party.ExtraValsObject["IBNOs"] = "IR820540102680020817909002";
        var rows = SubsbToExcelData.CreateSubsbExcelData(null, true, new List<CSubSb> { party });
        Assert.Equal(new object[] { "شماره كارت", "شماره شبا", "6037991234567890", "IR820540102680020817909002" },
            new[] { rows.DataLegal[0, 8], rows.DataLegal[0, 9], rows.DataLegal[1, 8], rows.DataLegal[1, 9] });
    }
}
