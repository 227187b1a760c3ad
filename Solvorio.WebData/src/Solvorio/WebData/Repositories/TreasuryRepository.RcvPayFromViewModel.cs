using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.WebData.RestApiResult;
using System.Globalization;
using System.Text.Json;

namespace Solvorio.WebData.Repositories;

/// <summary>
/// The screen's receipt or payment back into the document: the reverse of ConvertRcvPayToViewModel
/// (header, subject lines RcvSbjItems and PaySbjItems, money lines DocItems), in the way
/// ConvertViewModelToPayPermit reads a permit.
/// </summary>
public partial class TreasuryRepository : ITreasuryRepository
{
    public Task<CRcvPay> ConvertViewModelToRcv(CRcv xRcvPay, ViewModel xModel) => ConvertViewModelToRcvPay(xRcvPay, xModel, true);

    public Task<CRcvPay> ConvertViewModelToPay(CPay xRcvPay, ViewModel xModel) => ConvertViewModelToRcvPay(xRcvPay, xModel, false);

    public async Task<CRcvPay> ConvertViewModelToRcvPay(CRcvPay xRcvPay, ViewModel xModel, bool xIsRcv = true)
    {
        // The version the screen was loaded with is checked before any field is changed.
        CPersistable.ValidateObjectVersion(xRcvPay.ObjVer, Convert.ToInt32($"{xModel["ObjVer"] ?? 0}"), xRcvPay.DocDescription ?? "");

        int docNo = Convert.ToInt32(CalrenorOther.Empty($"{xModel["DocNo"]}") ? "0" : $"{xModel["DocNo"]}");
        if (docNo != 0) xRcvPay.DocNo = docNo;
        if (!CalrenorOther.Empty($"{xModel["DocDate"]}")) xRcvPay.DocDate = $"{xModel["DocDate"]}";
        xRcvPay.Comments = xModel["Comments"]?.ToString().CalrenorPersianCharNormalization();
        if (xModel.ContainsKey("CurrentCurrency"))
            xRcvPay.CurrentCurrency = (ECurrency)Convert.ToInt32($"{xModel["CurrentCurrency"]}");
        if (CKernelMgr.Instance().UseMultiCurrency)
        {
            string currencyAgreementRate = xModel["CurrencyAgreementRate"]?.ToString() ?? "";
            if (!CalrenorOther.Empty(currencyAgreementRate) && currencyAgreementRate != xRcvPay.CurrencyAgreementRate)
                xRcvPay.CurrencyAgreementRate = _kernelRepository.ConvertCurrencyRateToKeyValuePairJson(currencyAgreementRate);
        }
        if (xModel.ContainsKey("DocKind"))
            xRcvPay.DocKind = (EDocKind)Convert.ToInt32($"{xModel["DocKind"]}");
        if (xModel["SubSb"] != null && ToJson(xModel["SubSb"]).TryGetProperty("ID", out JsonElement subSbID))
            xRcvPay.SubSbID = Convert.ToInt32($"{subSbID}");
        if (xRcvPay.DocStatus == EDocStatus.None)
            xRcvPay.DocStatus = EDocStatus.Draft;

        // Lines sent with their ID are edited in place; lines of the document that were not sent
        // are removed, as in ConvertViewModelToPayPermit.
        var rcvIds = new List<int>();
        foreach (var i in Items(xModel, "RcvSbjItems"))
            await ConvertJsonToRcvItem(xRcvPay, i, rcvIds);
        foreach (var item in xRcvPay.RcvSbjItems.Where(w => w.ID != 0 && !rcvIds.Contains(w.ID)).ToList())
            xRcvPay.RcvSbjItems.Remove(item);

        var payIds = new List<int>();
        foreach (var i in Items(xModel, "PaySbjItems"))
            await ConvertJsonToPayItem(xRcvPay, i, payIds);
        foreach (var item in xRcvPay.PaySbjItems.Where(w => w.ID != 0 && !payIds.Contains(w.ID)).ToList())
            xRcvPay.PaySbjItems.Remove(item);

        var docIds = new List<int>();
        foreach (var i in Items(xModel, "DocItems"))
            await ConvertJsonToDocItem(xRcvPay, i, docIds, xIsRcv);
        foreach (var item in xRcvPay.DocItems.Where(w => w.ID != 0 && !docIds.Contains(w.ID)).ToList())
            xRcvPay.DocItems.Remove(item);

        return xRcvPay;
    }

    public async Task<CRcvPayDoc> ConvertJsonToDocItem(CRcvPay xRcvPay, JsonElement i, IList<int> xEditedIds, bool xIsRcv = true)
    {
        int id = Convert.ToInt32($"{i.GetProperty("ID")}");
        if (id != 0) xEditedIds.Add(id);

        CRcvPayMethod method = i.TryGetProperty("Method", out JsonElement methodObj)
            ? await CPersistable.GetAsync<CRcvPayMethod>(Convert.ToInt32($"{methodObj.GetProperty("ID")}"))
            : null;
        var docItem = (xRcvPay.IsNew || id == 0 ? null : xRcvPay.DocItems.FirstOrDefault(w => w.ID == id))
            ?? CKernelMgr.Instance().RcvPayDocFactory(xRcvPay, method);

        if (i.TryGetProperty("HasMultiCurrency", out JsonElement multiCurrency))
            docItem.HasMultiCurrency = Convert.ToBoolean($"{multiCurrency}");
        if (CKernelMgr.Instance().UseMultiCurrency && i.TryGetProperty("CurrentCurrency", out JsonElement currency))
            docItem.CurrentCurrency = (ECurrency)Convert.ToInt32($"{currency}");
        docItem.Amount = Convert.ToDouble($"{i.GetProperty("Amount")}", CultureInfo.InvariantCulture);
        docItem.Comments = i.TryGetProperty("Comments", out JsonElement comments) ? $"{comments}" : docItem.Comments;
        docItem.DocNo = i.TryGetProperty("DocNo", out JsonElement docNo) ? $"{docNo}" : docItem.DocNo;
        if (i.TryGetProperty("SubSb", out JsonElement subSb) && subSb.ValueKind == JsonValueKind.Object)
            docItem.SubSbID = int.TryParse($"{subSb.GetProperty("ID")}", out int subSbID) ? subSbID : 0;
        if (i.TryGetProperty("Place", out JsonElement place) && place.ValueKind == JsonValueKind.Object)
            docItem.PlaceID = int.TryParse($"{place.GetProperty("ID")}", out int placeID) ? placeID : 0;

        // A cheque or note takes its bank, due date, status, payee, delivery, date, usage and second
        // sub-ledger from the line; a paid cheque its deck (whence its sub-ledger, bank and account).
        if (docItem is CRcvPayDocDueable dueable)
        {
            if (i.TryGetProperty("Bank", out JsonElement bank)) dueable.Bank = $"{bank}";
            if (i.TryGetProperty("Branch", out JsonElement branch)) dueable.Branch = $"{branch}";
            if (i.TryGetProperty("BranchCode", out JsonElement branchCode)) dueable.BranchCode = $"{branchCode}";
            if (i.TryGetProperty("DueDate", out JsonElement dueDate)) dueable.DueDate = $"{dueDate}";
            if (i.TryGetProperty("Status", out JsonElement status)) dueable.Status = (ERcvPayDocDueableStatus)Convert.ToInt32($"{status}");
            if (dueable is CChq chq && i.TryGetProperty("AccountNo", out JsonElement accountNo)) chq.AccountNo = $"{accountNo}";
            if (i.TryGetProperty("Reciever", out JsonElement reciever)) dueable.Reciever = $"{reciever}";
            if (i.TryGetProperty("WasDelivered", out JsonElement wasDelivered)) dueable.WasDelivered = Convert.ToBoolean($"{wasDelivered}");
            if (i.TryGetProperty("DocDate", out JsonElement docDate)) dueable.DocDate = $"{docDate}";
            if (i.TryGetProperty("Usage", out JsonElement usage) && usage.ValueKind == JsonValueKind.Object)
                dueable.UsageID = ObjectID(i, "Usage");
            if (i.TryGetProperty("SubSb2", out JsonElement subSb2) && subSb2.ValueKind == JsonValueKind.Object)
                dueable.SubSb2 = await CPersistable.GetAsync<CSubSb>(ObjectID(i, "SubSb2"));
            if (dueable is CPayChq payChq && i.TryGetProperty("ChqDeck", out JsonElement chqDeck) && chqDeck.ValueKind == JsonValueKind.Object)
                payChq.ChqDeckID = ObjectID(i, "ChqDeck");
        }
        // A spent cheque takes its amount, sub-ledger and cheque details from the received cheque it spends.
        if (docItem is CSpentChq spentChq && i.TryGetProperty("RcvChq", out JsonElement rcvChq) && rcvChq.ValueKind == JsonValueKind.Object)
            spentChq.RcvChq = await CPersistable.GetAsync<CChq>(ObjectID(i, "RcvChq"));

        if (docItem.IsNew && !xRcvPay.DocItems.Contains(docItem))
            xRcvPay.AddDocItem(docItem);
        return docItem;
    }

    public async Task<CRcvSbjItem> ConvertJsonToRcvItem(CRcvPay xRcvPay, JsonElement xRcvSbjItem, IList<int> xEditedIds)
    {
        int id = Convert.ToInt32($"{xRcvSbjItem.GetProperty("ID")}");
        if (id != 0) xEditedIds.Add(id);
        var item = (xRcvPay.IsNew || id == 0 ? null : xRcvPay.RcvSbjItems.FirstOrDefault(w => w.ID == id)) ?? xRcvPay.NewRcvSbjItem();
        item.Sbj = await CPersistable.GetAsync<CRcvSbj>(ObjectID(xRcvSbjItem, "Sbj"));
        await ConvertJsonToSbjItem(item, xRcvSbjItem);
        if (item.IsNew) xRcvPay.AddSbjItem(item);
        return item;
    }

    public async Task<CPaySbjItem> ConvertJsonToPayItem(CRcvPay xRcvPay, JsonElement xPaySbjItem, IList<int> xEditedIds)
    {
        int id = Convert.ToInt32($"{xPaySbjItem.GetProperty("ID")}");
        if (id != 0) xEditedIds.Add(id);
        var item = (xRcvPay.IsNew || id == 0 ? null : xRcvPay.PaySbjItems.FirstOrDefault(w => w.ID == id)) ?? xRcvPay.NewPaySbjItem();
        item.Sbj = await CPersistable.GetAsync<CPaySbj>(ObjectID(xPaySbjItem, "Sbj"));
        await ConvertJsonToSbjItem(item, xPaySbjItem);
        if (item.IsNew) xRcvPay.AddSbjItem(item);
        return item;
    }

    public Task<CalrenorOkResult> SaveBankTransactionItems(IList<CBankTransactionItem> xItems) =>
        SaveCheckBankTransactionItems(xItems?.ToList(), new List<CBankTransactionItem>());

    /// <summary>The statement lines already saved as receipts or payments of the bank's sub-ledger.</summary>
    private List<CBankTransactionItem> GetRepeatedItems(IList<CBankTransactionItem> xItems, long xBankID) =>
        xItems.Where(w => IsTransactionAlreadySaved(w, xBankID)).ToList();

    /// <summary>
    /// The fields a receipt and a payment subject line share: amount, currency, comments, the
    /// subject document and the sub-ledger, place, centre and project, each loaded from its posted ID.
    /// </summary>
    private static async Task ConvertJsonToSbjItem(ISbjItem xItem, JsonElement i)
    {
        xItem.Amount = Convert.ToDouble($"{i.GetProperty("Amount")}", CultureInfo.InvariantCulture);
        if (i.TryGetProperty("CurrentCurrency", out JsonElement currency))
            xItem.CurrentCurrency = (ECurrency)Convert.ToInt32($"{currency}");
        if (i.TryGetProperty("Comments", out JsonElement comments))
            xItem.Comments = $"{comments}";
        if (i.TryGetProperty("SubjDocID", out JsonElement subjDocID))
            xItem.SubjDocID = Convert.ToInt32($"{subjDocID}");
        xItem.SubSb = await CPersistable.GetAsync<CSubSb>(ObjectID(i, "SubSb"));
        xItem.Place = await CPersistable.GetAsync<CPlace>(ObjectID(i, "Place"));
        xItem.Center = await CPersistable.GetAsync<CCenter>(ObjectID(i, "Center"));
        xItem.Project = await CPersistable.GetAsync<CProject>(ObjectID(i, "Project"));
    }

    /// <summary>The ID of a nested object of the line (0 when it is missing or empty).</summary>
    private static int ObjectID(JsonElement i, string xName) =>
        i.TryGetProperty(xName, out JsonElement obj) && obj.ValueKind == JsonValueKind.Object &&
        obj.TryGetProperty("ID", out JsonElement id) && int.TryParse($"{id}", out int value) ? value : 0;

    /// <summary>A value of the view model as JSON: as the client sent it, or as the program built it.</summary>
    private static JsonElement ToJson(object xValue) =>
        xValue is JsonElement e ? e : JsonSerializer.SerializeToElement(xValue);

    private static IEnumerable<JsonElement> Items(ViewModel xModel, string xKey) =>
        xModel[xKey] == null ? [] : ToJson(xModel[xKey]).EnumerateArray().Where(w => w.ValueKind == JsonValueKind.Object);
}
