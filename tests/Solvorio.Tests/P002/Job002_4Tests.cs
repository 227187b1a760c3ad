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

    // What a request refuses: no title; an asset that has not arrived, in a request other than the first
    // announcements; labels of a first announcement that skip a number; an unconfirmed asset; deleting it once
    // transmitted.
    [Fact]
    public void Job002_4_Refused()
    {
        Job002_1Tests.SignIn();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        Job002_1Tests.NewGood(tag + "1", group, location, holder, "1404/01/15");
        var second = Job002_1Tests.NewGood(tag + "2", group, location, holder, "1404/01/15");
        CTransData Request(EPermitRequest kind)
        {
            var request = new CTransData { Title = kind + tag, PermitRequest = kind, Items = new BindingSet<CTransDataItem>() };
            request.Items.Add(request.NewItem(second));
            request.Save();
            return request;
        }
        string Refusal(CTransData request)
            => Assert.ThrowsAny<Exception>(() => CalrenorOther.RunWithDBSession(dbs => CPersistable.GetX<CTransData>(dbs, request.ID).GetExportData(dbs))).Message;

        Assert.Throws<Exception>(() => new CTransData().Save());
        var permit = Request(EPermitRequest.PR03);
        Assert.Contains("ارسال نشده", Refusal(permit));
        Assert.Contains("آخرين شماره ارسال شده", Refusal(Request(EPermitRequest.PR1)));
        CPersistable.GetX<CAssetGood>(second.ID).SetSaveStatus(EAssetGoodSaveStatus.Draft);
        Assert.Contains("تاييد نشده", Refusal(permit));

        permit = CPersistable.GetX<CTransData>(permit.ID);
        permit.ConfirmDate = "1404/02/01";
        permit.Save();
        Assert.Throws<Exception>(() => CPersistable.GetX<CTransData>(permit.ID).Delete());
    }
}
