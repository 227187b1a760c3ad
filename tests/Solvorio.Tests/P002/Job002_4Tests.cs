// 002.4: a request to the government asset system (the rows of its transfer file) and the report of assets in custody.
using System.Text;
using Solvorio.Asset;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P002;

[Collection("Program")]
public class Job002_4Tests
{
    // A sale-permit request of an arrived asset gives the row of the transfer file (TransData.mdb, whose Access driver
    // is Windows-only), and the custody report of the asset prints with its filter.
    [Fact]
    public void Job002_4()
    {
        Job002_1Tests.SignIn();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        var good = Job002_1Tests.NewGood(tag, group, location, holder, "1404/01/15");
        good.ArrivalDate = "1404/01/20";
        good.Save();

        var request = new CTransData { Title = "R" + tag, PermitRequest = EPermitRequest.PR03, PermitNamuid = "N" + tag, Items = new BindingSet<CTransDataItem>() };
        CalrenorOther.DoWithDBSession(dbs => Assert.Contains(request.GetGoodsToAdd(dbs), g => (int)g["ID"] == good.ID));
        request.Items.Add(request.NewItem(good));
        request.Save();

        var row = Assert.Single(CalrenorOther.RunWithDBSession(dbs => CPersistable.GetX<CTransData>(dbs, request.ID).GetExportData(dbs)));
        Assert.Equal((group.Code, good.AssetNo, 1200d, "سفيد", "1404", "N" + tag),
            (Convert.ToInt64(row["kalauid"]), Convert.ToInt32(row["lable"]), Convert.ToDouble(row["cost"]), row["uid1"], row["year"], row["namuid"]));

        var options = new ViewModel
        {
            ["filter"] = new ViewModel { ["AssetNo"] = good.AssetNo.ToString() },
            ["format"] = "pdf",
            ["columns"] = new[] { new ViewModel { ["name"] = "AssetNo", ["title"] = "شماره", ["selected"] = true } },
            ["groups"] = new ViewModel[0],
        };
        var report = Encoding.UTF8.GetString(CalrenorOther.RunWithDBSession(dbs => CAssetMgr.Instance().RptAssetDelivered(options, null, dbs)));
        Assert.Contains("گزارش اموال در تحويل", report);
        Assert.Contains("پلاك جديد: " + good.AssetNo, report);
    }
}
