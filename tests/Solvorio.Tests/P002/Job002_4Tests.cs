// 002.4: a request to the government asset system written into its transfer file (TransData.mdb, through the
// System.Data.OleDb stand-in) and the report of assets in custody.
using System.Text;
using Solvorio.Asset;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P002;

[Collection("Program")]
public class Job002_4Tests
{
    // A sale-permit request of two arrived assets, not yet confirmed, is written into the Perm table of a copy of the
    // TransData.mdb shipped beside the program, and read back; the custody report of an asset prints with its filter.
    [Fact]
    public void Job002_4()
    {
        Job002_1Tests.SignIn();
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, location, holder) = Job002_1Tests.Setup(tag);
        var goods = new[] { 1200, 800 }.Select((value, i) =>
        {
            var good = Job002_1Tests.NewGood(tag + i, group, location, holder, "1404/01/15", value);
            good.ArrivalDate = "1404/01/20";
            good.Save();
            return good;
        }).ToList();

        var request = new CTransData { Title = "R" + tag, PermitRequest = EPermitRequest.PR03, PermitNamuid = "N" + tag, Items = new BindingSet<CTransDataItem>() };
        CalrenorOther.DoWithDBSession(dbs => Assert.Contains(request.GetGoodsToAdd(dbs), g => (int)g["ID"] == goods[0].ID));
        goods.ForEach(good => request.Items.Add(request.NewItem(good)));
        request.Save();

        var file = CalrenorOther.RunWithDBSession(dbs => CPersistable.GetX<CTransData>(dbs, request.ID).ExportToFile(dbs, AppContext.BaseDirectory, false));
        try
        {
            Assert.Equal(goods.Select(g => new object[] { Convert.ToInt32(group.Code), g.AssetNo, Convert.ToInt32(g.AssetValue), "سفيد", 1404, "N" + tag }),
                OleDBOpr.ExecuteQuery(file.FullName, "Select [kalauid], [lable], [cost], [uid1], [year], [namuid] From Perm").Cast<object[]>());
        }
        finally
        {
            file.Delete();
        }

        var good = goods[0];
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
