/*
 * A repository that serves the web layer on top of the kernel document, attachment and currency
 * managers. It loads, filters and saves attachment lists and finds the documents that reference or
 * derive from a document. It also deletes documents, changes their status, checks document numbers
 * for duplicates, moves to the next or previous document, turns ledger items into view models and
 * returns currency lists and rates. Many methods wrap a synchronous kernel call in a task that is
 * created cold, started explicitly and then awaited, so the work runs on the thread pool. Apart
 * from the allowed file types and the two dependencies passed to the constructor, the methods keep
 * no shared state.
 */
using System.Collections;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Kernel.Currency;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.WebData.Factories;
using Solvorio.WebData.RestApiResult;
using Microsoft.AspNetCore.Http;
using NHibernate.Util;
using Newtonsoft.Json;
using CalrenorOkResult = Solvorio.WebData.RestApiResult.CalrenorOkResult;

namespace Solvorio.WebData.Repositories;

public partial class KernelRepository : IKernelRepository
{
    #region Fields & Properties
    /// <summary>
    /// The allowed extensions, joined by commas. SaveAttachments tests each lower-cased extension
    /// as a substring of this whole string, so ".PDF" becomes ".pdf", is found and is kept.
    /// </summary>
    private string validFileTypes = ".png,.jpg,.txt,.pdf,.html,.bmp";
    #endregion

    #region Constructors
    private readonly IWebTreeTypeFactory _webTreeTypeFactory;
    private readonly IHttpContextAccessor _httpContextAccessor;
    
    public KernelRepository(IHttpContextAccessor httpContextAccessor, IWebTreeTypeFactory webTreeTypeFactory)
    {
        _httpContextAccessor = httpContextAccessor;
        _webTreeTypeFactory = webTreeTypeFactory;
    }
    #endregion

    #region Methods
    #region GetCurrentHttpContext
    /// <summary>
    /// ارسال اطلاعات کاربر لاگین کرده به کلاینت
    /// </summary>
    public HttpContext? GetCurrentHttpContext()
    {
        // Gives whatever request context the accessor holds, which is null when there is no
        // current HTTP request.
        return _httpContextAccessor.HttpContext;
    }
    #endregion
    #region GetAttsBase64
    /// <summary>
    /// Gets the slide pictures of an attachmentlist as base64 data urls
    /// </summary>
    public async Task<string[]?> GetAttsBase64(int xBizID)
    {
        // Filters, in a case-insensitive way, to picture attachments whose names begin with
        // "slide". It sorts them with the default string order, so "slide10" comes before
        // "slide2". Each one's bytes become a data URL that is always labelled PNG, and the method
        // returns null when nothing matches.
        var task = new Task<string[]?>(() =>
        {
            var atts = AttachmentList.Load(xBizID).Where(w => w.Type.Equals(EAttachmentType.Picture) && w.Name.ToLower().StartsWith("slide")).OrderBy(o => o.Name ).ToList();
            if (atts.Count == 0) return null;
            string[] result = new string[atts.Count];
            for (int i = 0; i < atts.Count; i++)
            {
                result[i] = "data:image/png;base64," + Convert.ToBase64String(atts[i].Data);
            }

            return result;
        });
        task.Start();
        return await task;
    }

    #endregion
    #region Attachment

    #region GetAttachments
    /// <summary>
    /// Gets an attachmentlist
    /// </summary>
    public async Task<AttachmentList> GetAttachments(int xListID, bool xGetNewOnZero = false)
    {
        // When the flag is set and the id is 0, an empty new list is used instead of a load. A
        // nonzero id that loads no items gives null. An id of 0 without the flag loads list 0 and
        // returns it even if it is empty.
        var atts = xGetNewOnZero && xListID == 0 ? AttachmentList.New() : await AttachmentList.LoadAsync(xListID);
        if (xListID != 0 && atts.Count == 0)
            return null;
        return atts;
    }

    /// <summary>
    /// Gets an attachmentlist
    /// </summary>
    public async Task<AttachmentList> GetAttachments(int xListID)
    {
        // This overload returns null for id 0 without loading anything. A call with only an id
        // binds here rather than to the overload with the optional flag.
        if (xListID == 0)
            return null;

        return await AttachmentList.LoadAsync(xListID);
    }

    #endregion
    #region SaveAttachments
    /// <summary>
    /// Saves an attachmentlist
    /// </summary>
    public async Task<CalrenorOkResult> SaveAttachments(AttachmentList xAttsList, int xListID)
    {
        // A null incoming list becomes an empty one. The rest of the method then treats every
        // stored attachment as removed, and the list is deleted.
        if (xAttsList is null)
            xAttsList = AttachmentList.New();

        var warningMsg = "";
        // With the flag set, id 0 gives a fresh list. A nonzero id whose stored list is empty
        // gives null, which the next step replaces with a new list carrying that id.
        var loadedAtts = await GetAttachments(xListID, true);
        if (loadedAtts?.ID is null or 0)
        {
            loadedAtts = AttachmentList.New();
            loadedAtts.ID = xListID;
        }

        IList<Attachment> listRemoved = new List<Attachment>();
        // AttachmentMaxSize is in kilobytes: with 500 the limit is 512000 bytes. Items with null
        // data fail the comparison and are kept. Matches are collected first and removed
        // afterwards, because removing them while the filter is being enumerated would change the
        // collection it walks over.
        foreach (var att in xAttsList.Where(att => att.Data?.Length > AccessMgr.Instance().AttachmentMaxSize * 1024))
            listRemoved.Add(att);
        foreach (var att in listRemoved)
            xAttsList.Remove(att);
        // The warning names every oversized file, joined with ", ", through the translated
        // message.
        if (listRemoved.Count != 0)
            warningMsg += "حجم فايل (هاي) : {0} از حداكثر حجم بيشتر است و حذف شد".Translate(
                new object[1] { listRemoved?.Select(s => s?.Name).Aggregate((a, b) => a + ", " + b) }
            );

        listRemoved = new List<Attachment>();
        // Removes items whose extension does not occur in validFileTypes. The same
        // collect-then-remove pattern is used, and a fresh list is needed so the oversized items
        // are not removed again.
        foreach (var att in xAttsList.Where(att => !validFileTypes.Contains(att.FileExtension.ToLower())))
            listRemoved.Add(att);
        foreach (var att in listRemoved)
            xAttsList.Remove(att);
        // A line break is added only when an earlier warning already exists, so the messages stay
        // one per line.
        if (listRemoved.Count != 0)
            warningMsg += (warningMsg.Empty() ? "" : Environment.NewLine) + "نوع فايل (هاي) : {0} مجاز نيست و حذف شد".Translate(
                new object[1] { listRemoved?.Select(s => s?.Name).Aggregate((a, b) => a + ", " + b) }
            );
        
        // Merges the incoming items into the stored list. An item with id 0 becomes a new
        // attachment that is appended. An item with a nonzero id updates the stored attachment
        // with the same id in place, copying its name, data and extension.
        foreach (var att in xAttsList)
        {
            Attachment attItem = att.ID == 0 ? new Attachment() : loadedAtts.Where(w => w.ID == att.ID)?.FirstOrDefault();
            attItem.Name = att?.Name;
            attItem.Data = att.Data;
            attItem.FileExtension = att?.FileExtension;
            if (att.ID == 0)
                loadedAtts.Add(attItem);
        }

        // A stored attachment is dropped when no incoming item has its id. New attachments
        // appended above still have id 0 and match the incoming id-0 items, so they survive this
        // pass.
        listRemoved = new List<Attachment>();
        foreach (var att in loadedAtts)
            if (!xAttsList.Where(w => w.ID == att.ID).Any())
                listRemoved.Add(att);
        foreach (var att in listRemoved)
            loadedAtts.Remove(att);
        // A list left empty that already has an id is deleted rather than saved. Anything else,
        // including a new list with id 0, is saved.
        if (loadedAtts.Count == 0 && loadedAtts.ID != 0)
            loadedAtts.Delete();
        else
            loadedAtts.Save();

        // Writes the new attachment count into the document whose id equals xListID, using that
        // document's runtime type as the table. Any failure here, including a document that does
        // not load, only adds its message to the warning, because the attachments are already
        // saved.
        try
        {
            var findoc = await CKernelMgr.Instance().LoadDocAsync(xListID, false);
            await CPersistable.UpdateFieldsAsync(findoc.GetType(), $"ID={xListID}", $"AttachmentCount={loadedAtts.AttachmentCount}");
        }
        catch (Exception e)
        {
            warningMsg += (warningMsg.Empty() ? "" : Environment.NewLine) + e.Message;
        }
             
        // Returns the saved or deleted list together with all the warnings gathered, which may be
        // an empty string.
        return new CalrenorOkResult { Data = loadedAtts, Message = warningMsg };
    }
    #endregion
    #endregion

    #region GetRefDoc
    /// <summary>
    /// Get docs reference
    /// </summary>
    public async Task<Tuple<CGenericDoc, IList<CGenericDoc>>> GetRefDoc(int xID)
    {
        // When the loaded object is a ledger item, its DocID is used so the lookup works on the
        // owning document. Otherwise the object's own id is used. A missing object, a zero id or a
        // document that does not load each gives null.
        var bizResult = await CKernelMgr.Instance().LoadDocAsync(xID, false);
        var task = new Task<Tuple<CGenericDoc, IList<CGenericDoc>>>(() =>
        {
            if (bizResult is null) return null;
            int id = (bizResult as IGenLdItem)?.DocID ?? bizResult.ID;
            if (id == 0) return null;
            var doc = CGenericDoc.Get<CGenericDoc>(id);
            if (doc == null) return null;
            // The result pairs the generic document with the documents the kernel lists as
            // references of that id.
            var result = CKernelMgr.Instance().GetRefDocs(id);
            return new Tuple<CGenericDoc, IList<CGenericDoc>>(doc, result);
        });
        task.Start();
        return await task;
    }
    #endregion
    #region GetDocDerived
    /// <summary>
    /// Get docs derived
    /// </summary>
    public async Task<Tuple<CGenericDoc, IList<CGenericDoc>>> GetDocDerived(int xID)
    {
        // The steps match GetRefDoc, except that the list returned is the documents derived from
        // the resolved id.
        var bizResult = await CKernelMgr.Instance().LoadDocAsync(xID, false);
        var task = new Task<Tuple<CGenericDoc, IList<CGenericDoc>>>(() =>
        {
            if (bizResult is null) return null;
            int id = (bizResult as IGenLdItem)?.DocID ?? bizResult.ID;
            if (id == 0) return null;
            var doc = CGenericDoc.Get<CGenericDoc>(id);
            if (doc == null) return null;
            var result = CKernelMgr.Instance().GetDerivedDocs(id);
            return new Tuple<CGenericDoc, IList<CGenericDoc>>(doc, result);
        });
        task.Start();
        return await task;
    }
    #endregion
    #region DeleteDocs
    public Task DeleteDocs(int[] xIDs)
    {
        // The ids are copied into a list for the kernel's delete call. The returned task finishes
        // when that call finishes.
        return CKernelMgr.Instance().DeleteDocsAsync(xIDs.ToList(), false);
    }
    #endregion
    #region ChangeStatusDocs
    public async Task<Tuple<int, string>> ChangeStatusDocs(int[] xIDs, EDocStatus xToStatus, bool xDraftConfirm = true, bool xUseSessionForLoad = false, IUser? xCurrentUser = null)
    {
        // Each id is wrapped in a SupportInfo that carries only the ID and is passed as a
        // non-generic list. The kernel's tuple of a number and a message is returned unchanged.
        IList docs = xIDs.Select(s => new SupportInfo { ID = s}).ToList();
        return await CKernelMgr.Instance().ChangeStatusAsync(docs, xToStatus, xDraftConfirm, xUseSessionForLoad, xCurrentUser);
    }
    #endregion

    #region ValidateDocNo
    /// <summary>
    /// بررسی شماره دکمان تکراری
    /// </summary>
    public async Task<ViewModel?> ValidateDocNo(string xBizTypeName, string xDocType, int xDocId = 0, int xDocNo = 0, string DocDate = "", EDocKind xDocKind = EDocKind.Direct, ViewModel? xValuesJson = null)
    {
        // With no number or no type name there is nothing to check, so null is returned. Otherwise
        // the default answer is ID 0 with Result true.
        if (xDocNo == 0 || xBizTypeName.Empty()) return null;
        ViewModel result = new ViewModel { { "ID", 0 }, { "Result", true } };
        // Type.GetType resolves the name at runtime, so xBizTypeName must be a name it can find.
        var bizType = Type.GetType(xBizTypeName);
        // The document is built from the posted values, loaded by id or newly created, so its
        // number-range condition reflects the form. A supplied date replaces the document date
        // only when it is a valid date.
        var doc = await ConvertVmToFinDoc(bizType, xValuesJson, xDocId, xDocType);
        if(!DocDate.Empty() && DocDate.ValidDate()) doc.DocDate = DocDate;
        // Looks for a document of the same type with the same number inside the document's number
        // range. The kind is also matched when kinds are visible to the user.
        var cnd = Condition.Merge(doc?.DocNoRangeCondition, Condition.MakeNumeric("{0}.GenericDoc.DocNo", xDocNo));
        if (AccessMgr.Instance().DocKindVisible)
            cnd = Condition.Merge(cnd, Condition.MakeNumeric("{0}.GenericDoc.DocKind", (int)xDocKind));
        var existed = await CPersistable.ExistAsync(bizType, cnd);
        // A match on the document itself is not a duplicate. For example, editing id 15 with
        // number 100 and finding id 15 stays valid. Finding id 22 returns ID 22 with Result false.
        if (existed.Item1 && existed.Item2 != xDocId)
        {
            result = new ViewModel { { "ID", existed.Item2 }, { "Result", false } };
        }
        return result;
    }
    #endregion

    #region Next,Prev,New DocInfo

    #region GetNextDocID
    /// <summary>
    /// Gets a next docId
    /// </summary>
    public Task<int> GetNextDocID(string xBizTypeName, int xDocID, int xDocNo, string xCnd = "", string xProperteis = "")
    {
        // Passes true as the direction flag, with the same arguments, to the shared helper.
        return GetPrevOrNextDocID(xBizTypeName, xDocID, xDocNo, true, xCnd, xProperteis);
    }
    #endregion
    #region GetPrevDocID
    /// <summary>
    /// Gets a prev docId
    /// </summary>
    public Task<int> GetPrevDocID(string xBizTypeName, int xDocID, int xDocNo, string xCnd = "", string xProperteis = "")
    {
        // Passes false as the direction flag, with the same arguments, to the shared helper.
        return GetPrevOrNextDocID(xBizTypeName, xDocID, xDocNo, false, xCnd, xProperteis);
    }
    #endregion
    #region GetPrevOrNextDocID
    /// <summary>
    /// Gets a prev or next docId (getNextPrevDocIDAsync; the given body, written against another session and query
    /// layer, stays in KernelRepository.DocInfo.cs, out of the build)
    /// </summary>
    private Task<int> GetPrevOrNextDocID(string xBizTypeName, int xDocID, int xDocNo, bool xIsNext = true, string xCnd = "", string xProperteis = "")
        => getNextPrevDocIDAsync(xBizTypeName, xDocID, xDocNo, xIsNext, xCnd, xProperteis);
    #endregion

    #region GetNewDocInfo
    /// <summary>
    /// Gets a new docInfo: the number and date a new document gets (getDocNoFromValuesJSONAsync; the given body stays
    /// in KernelRepository.DocInfo.cs, out of the build)
    /// </summary>
    public async Task<ViewModel?> GetNewDocInfo(string xBizTypeName, string xDocType, EDocKind xDocKind = EDocKind.Direct, string xProperteis = "", ViewModel? xValuesJson = null)
        => await getDocNoFromValuesJSONAsync(xBizTypeName, xDocType, xDocKind, xProperteis, xValuesJson);
    #endregion

    #endregion

    #region Convert

    #region ViewModel
    #region ConvertGenldItemToViewModel
    /// <summary>
    /// تبدیل درخواست بی پولی به نمایش جدول
    /// </summary>
    public ViewModel ConvertGenldItemToViewModel(CGenLdItem xGenLdItem, bool GetX = false)
    {
        #region Minimum
        // The item's own fields are copied into a flat view model, with nested view models for the
        // ledger header and the generic document. DocDescriptionDate adds " - " and the document
        // date only when the date is not empty. GenLdNo shows GenNo when UseGenNo is nonzero and
        // otherwise the ledger number, both as strings.
        var result = new ViewModel()
        {
            { "ID", xGenLdItem.ID },
            { "RowNo", xGenLdItem.RowNo },
            { "Dsc", xGenLdItem.Dsc },
            { "DocDescription", xGenLdItem.DocDescription },
            { "DocDescriptionDate", xGenLdItem.DocDescription + (!xGenLdItem.GenericDoc.DocDate.Empty() ? " - " + xGenLdItem.GenericDoc.DocDate : "") },
            {"ItemDate", xGenLdItem.ItemDate },
            { "AccountCodeName", xGenLdItem.AccountCodeName },
            { "SubSbCodeName", xGenLdItem.SubSbCodeName },
            { "PlaceCodeName", xGenLdItem.PlaceCodeName },
            { "CenterCodeName", xGenLdItem.CenterCodeName },
            { "ProjectCodeName", xGenLdItem.ProjectCodeName },
            { "GenLd", new ViewModel() 
                {
                    { "ID", xGenLdItem?.GenLd?.ID },
                    { "Date", xGenLdItem?.GenericDoc?.DocDate ?? "" },
                    { "DocKind", (xGenLdItem?.GenLd?.DocKind).GetValueOrDefault() },
                    { "GenLdNo", (CKernelMgr.Instance().UseGenNo != 0) ? xGenLdItem?.GenericDoc?.GenNo.ToString() : xGenLdItem?.GenLdNo.ToString() },
                    { "GenLdRefNo", xGenLdItem.GenericDoc?.GenLdRefNo ?? 0 },
                }
            },
            { "GenericDoc", new ViewModel
                {
                    { "ID", xGenLdItem.GenericDoc?.ID },
                    { "DocDate", xGenLdItem.GenericDoc?.DocDate },
                    { "DocNo", xGenLdItem.GenericDoc?.DocNo },
                    { "DocType", xGenLdItem.GenericDoc?.DocType },
                    { "DocKind", xGenLdItem.GenericDoc?.DocKind },
                    { "GenNo", xGenLdItem.GenericDoc?.GenNo },
                    { "GenLdRefNo", xGenLdItem.GenericDoc?.GenLdRefNo },
                    { "ClassName", xGenLdItem.GenericDoc?.ClassName },
                    { "DocDescription", xGenLdItem.GenericDoc?.DocDescription },
                }
            },
            { "CurrentCurrency", xGenLdItem?.CurrentCurrency ?? ECurrency.IRR },
            { "CurrentCurrencySymbol", xGenLdItem?.CurrentCurrencySymbol ?? "RL" },
            { "CurrentCurrencyTitle", xGenLdItem?.CurrentCurrencyTitle ?? "RL" },
            { "CurrentCurrencyShowTitle", xGenLdItem?.CurrentCurrencyShowTitle ?? "RL" },
            { "CurrencyAmount", xGenLdItem?.CurrencyAmount ?? 0d },
            { "CreditCurrencyAmount", xGenLdItem?.CreditCurrencyAmount ?? 0d },
            { "DebitCurrencyAmount", xGenLdItem?.DebitCurrencyAmount ?? 0d },
            { "CurrentCurrencyRate", xGenLdItem?.CurrentCurrencyRate ?? 0d },
            { "Credit", xGenLdItem.Credit },
            { "Debit", xGenLdItem.Debit },
            { "StairedCode", xGenLdItem.StairedCode },
            { "StairedDsc", xGenLdItem.StairedDsc },
            { "DocRefNo", xGenLdItem.DocRefNo },
            { "Amount", xGenLdItem.Amount },
        };
        #endregion
        #region Extended
        // The extended form adds the raw codes and full view models for the linked sub-ledger,
        // account, project, center and place.
        if (GetX)
        {
            result["PlaceCode"] = xGenLdItem.PlaceCode;
            result["AccountCode"] = xGenLdItem.AccountCode;
            result["SubSbCode"] = xGenLdItem.SubSbCode;
            result["CenterCode"] = xGenLdItem.CenterCode;
            result["ProjectCode"] = xGenLdItem.ProjectCode;
            // The asynchronous sub-ledger conversion is run to completion synchronously through
            // RunSync, because this method is not async.
            result["SubSb"] = CalrenorOther.RunSync(() => ConvertSubSbToViwModel(xGenLdItem.SubSb, true, false, false));
            #region Account
            // The account is looked up again by its code, not taken from a navigation property,
            // before it is converted.
            var acc = CAccount.GetByCode(xGenLdItem.AccountCode);
            result["Account"] = ConvertAccountToViewModel(acc, false);
            #endregion
            result["Project"] = ConvertProjectToViewModel(xGenLdItem.Project, false);
            result["Center"] = ConvertCenterToViewModel(xGenLdItem.Center, false);
            result["Place"] = ConvertPlaceToViewModel(xGenLdItem.Place, false);
        }
        #endregion

        return result;
    }
    #endregion
    #endregion


    #region ConvertVmToFinDoc
    public async Task<IFinDoc?> ConvertVmToFinDoc(Type xType, ViewModel xVm, int xDocID, string xDocType)
    {
        // A nonzero id loads the existing document of the given type, and the cast yields null
        // when the object is not an IFinDoc. Id 0 creates a new document of the given document
        // type. In both cases the view-model values are applied before the document is returned.
        var doc = xDocID != 0
            ? (await CPersistable.GetXAsync(xType, xDocID) as IFinDoc)
            : CKernelMgr.Instance().NewDoc(xDocType);
        doc = CKernelMgr.Instance().ConvertVmToEntity(doc, xVm);
        return doc;
    }
    #endregion
        
    #endregion

    #region CurrencyManager

    public async Task<IEnumerable<ECurrency>> GetAvailableCurrencys()
    {
        var task = new Task<IEnumerable<ECurrency>>(() =>
        {
            // Wraps the utility call, passing true, in a started task.
            return CurrencyUtility.GetAvailableCurrencys(true);
        });
        task.Start();
        return await task;
    }

    #region GetAvailableCurrency
    /// <summary>
    /// گرفتن ارزی های موجود
    /// </summary>
    public async Task<IList<CurrencyPickerType>> GetAvailableCurrency(bool xRemoveBaseCurrency, string xDocDate, string xCurrencyAgreementRate)
    {
        var task = new Task<IList<CurrencyPickerType>>(() =>
        {
            // The two null arguments go to the utility unchanged, and the date and agreement rate
            // decide which currencies are listed.
            return CurrencyUtility.GetAvailableCurrency(xRemoveBaseCurrency, null, null, xDocDate, xCurrencyAgreementRate);
        });
        task.Start();
        return await task;
    }
    #endregion
    #region GetCurrentCurrencyRate
    /// <summary>
    /// گرفتن نرخ ارز جاری
    /// </summary>
    public async Task<double> GetCurrentCurrencyRate(string xCurrencyAgreementRate, ECurrency xCurrentCurrency, string xDocDate)
    {
        var task = new Task<double>(() =>
        {
            // The agreement-rate string is converted to key-value JSON before the lookup, so
            // callers can pass it in either form that the converter accepts.
            xCurrencyAgreementRate = ConvertCurrencyRateToKeyValuePairJson(xCurrencyAgreementRate);
            return CurrencyUtility.GetCurrencyRate(xCurrencyAgreementRate, xCurrentCurrency, xDocDate);
        });
        task.Start();
        return await task;
    }

    /// <summary>
    ///  گرفتن تمام نرخ ارز ها
    /// </summary>
    /// <param name="xCurrencyAgreementRate"></param>
    /// <param name="xDocDate"></param>
    /// <returns></returns>
    public async Task<List<Tuple<ECurrency, double>>> GetAllCurrencyRate(string xCurrencyAgreementRate, string xDocDate)
    {
        var task = new Task<List<Tuple<ECurrency, double>>>(() =>
        {
            // The agreement-rate string is converted in the same way as in GetCurrentCurrencyRate.
            xCurrencyAgreementRate = ConvertCurrencyRateToKeyValuePairJson(xCurrencyAgreementRate);
            List<Tuple<ECurrency, double>> result = new List<Tuple<ECurrency, double>>();
            // Passing false keeps the base currency in the list, so the result has one pair of
            // currency and rate for each currency available on that date.
            IList<CurrencyPickerType> availableCurrency =
                CurrencyUtility.GetAvailableCurrency(false, null, null, xDocDate, xCurrencyAgreementRate);
            availableCurrency.ForEach((currency) =>
            {
                var currencyRate = CurrencyUtility.GetCurrencyRate(xCurrencyAgreementRate, currency.CurrentCurrency, xDocDate);
                result.Add(new(currency.CurrentCurrency, currencyRate));
            });
            return result;
        });
        task.Start();
        return await task;
    }

    #endregion
    #region GetListCurrencyRate
    /// <summary>
    /// گرفتن لیست تمام نرخ ارز هابر اساس آخرین تاریخ
    /// </summary>
    public async Task<IList<ViewModel>> GetListCurrencyRate()
    {
        var task = new Task<IList<ViewModel>>(() =>
        {
            // Returns the rate list built by CCurrencyRate, run on the thread pool like the other
            // currency methods.
            return CCurrencyRate.GetListViewModel();
        });
        task.Start();
        return await task;
    }
    #endregion

    #endregion
    #endregion
}
