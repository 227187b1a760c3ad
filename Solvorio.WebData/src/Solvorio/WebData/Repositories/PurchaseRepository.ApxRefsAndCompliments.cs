/*
 * Adapts purchase-side objects to and from ViewModel dictionaries for the web layer. The apx-ref
 * methods copy posted fields onto a CPurchaseApxRef, save it on a background task and delete it by
 * ID. The review and compliment-list methods build filter forms and, for a named review detail,
 * the query parameters that detail needs. The compliment conversion flattens a
 * CPurchaseReqCompliment, its related references and its items into one ViewModel. On request it
 * also adds a list of InvReqIn documents from the current year and stock that can be chosen as its
 * reference. The methods keep no shared state, so callers pass objects from one to the next.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Tree;
using Solvorio.WebData.Model;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using Solvorio.Person;
using System.Collections;
using System.Text.Json;

namespace Solvorio.WebData.Repositories;


public partial class PurchaseRepository : IPurchaseRepository
{

    #region APxRef

    #region ConvertViewModelToApxRef
    /// <summary>
    /// Writes onto the passed object and returns that same object. Each value is formatted to a
    /// string before parsing, so a missing Type, Percent or Amount key becomes "" and the Convert
    /// call throws FormatException.
    /// </summary>
    public CPurchaseApxRef ConvertViewModelToApxRef(CPurchaseApxRef xApxRef, ViewModel xModel)
    {
        xApxRef.Title = $"{xModel["Title"]}".CalrenorPersianCharNormalization();
        xApxRef.Type = (EPurchaseApxType)Convert.ToInt32($"{xModel["Type"]}");
        // With "?? false", a missing key formats as "False" and parses. A present value must be
        // text that Convert.ToBoolean accepts ("True" or "False", any case).
        xApxRef.IsNegative = Convert.ToBoolean($"{xModel["IsNegative"] ?? false}");
        xApxRef.Percent = Convert.ToDouble($"{xModel["Percent"]}");
        xApxRef.Amount = Convert.ToDouble($"{xModel["Amount"]}");
        xApxRef.Invisible = Convert.ToBoolean($"{xModel["Invisible"] ?? false}");
        xApxRef.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"] ?? false}");
        // Account changes only when the entry is a JsonElement that deserializes to a ViewModel;
        // otherwise the existing Account stays. An account without an "ID" entry looks up ID 0.
        if (xModel["Account"] is JsonElement && JsonSerializer.Deserialize<ViewModel>((JsonElement)xModel["Account"]) is ViewModel account)
            xApxRef.Account = CPersistable.Get<CAccount>(Convert.ToInt32($"{account["ID"] ?? 0}"));
        return xApxRef;
    }
    #endregion


    #region SaveApxRef
    /// <summary>
    /// Save runs on a thread-pool task. The task completes with the same object, and an exception
    /// from Save surfaces when the task is awaited.
    /// </summary>
    public Task<CPurchaseApxRef> SaveApxRef(CPurchaseApxRef xApx)
    {
        Task<CPurchaseApxRef> task = Task<CPurchaseApxRef>.Factory.StartNew(() =>
        {
            xApx.Save();
            return xApx;
        });
        return task;
    }
    #endregion


    #region DeleteApxRef
    /// <summary>
    /// Returns true whether or not a ref was found. A null result from GetApxRef skips Delete
    /// through the "?." operator.
    /// </summary>
    public async Task<bool> DeleteApxRef(int xID)
    {
        CPurchaseApxRef apxRef = await GetApxRef(xID);
        apxRef?.Delete();
        return true;
    }
    #endregion

    #endregion


    #region RptPurchaseReviewFactory
    /// <summary>
    /// Only the "Vendor" review type gets the vendor factory when configuring the review; every
    /// other type passes null.
    /// </summary>
    public async Task<ViewModel> RptPurchaseReviewFactory(ERptPurchaseReview xPurchaseTypeReview, ViewModel xFiltersValue = null, string xDetailName = null, int xMasterID = 0, string xMasterPath = null)
    {
        FormFieldCollection FormFieldCollection = new FormFieldCollection();

        string reviewType = $"{xPurchaseTypeReview}";
        ReviewInfo review = CPurchaseMgr.PurchaseDocTypeFactory.ConfigReview(reviewType,
            reviewType == "Vendor" ? CPersonMgr.GetFactory<IVendor>() : null);
        IFormFieldContainer formContainer = FormFieldCollection.AddPurchaseReviewSideView(review, dic => { }).Reset();
        formContainer.BuildControls();
        // Filter values are applied only after BuildControls has run on the reset container.
        if (xFiltersValue != null)
            formContainer.SetValues(xFiltersValue);
        ReviewDataInfo detail = new ReviewDataInfo();

        Dictionary<string, object> param = new Dictionary<string, object>();
        // Without a detail name, the result carries an empty ReviewDataInfo and an empty parameter
        // dictionary.
        if (xDetailName != null)
        {
            review.Master.BuildDicParam();
            // The name must equal a detail's Name exactly (ordinal, case-sensitive). If none
            // matches, detail is null and the Clear call on the next line throws
            // NullReferenceException.
            detail = review.Details.Cast<ReviewDataInfo>().FirstOrDefault(w => w.Name.Equals(xDetailName));
            // The detail's ParamDic is emptied and refilled with the master's parameters. Because
            // param is that same dictionary, the "detail", "nodeCnd" and "masterNodePath" entries
            // added below are also written into detail.ParamDic.
            detail.ParamDic.Clear();
            foreach (string k in review.Master.ParamDic.Keys)
                detail.ParamDic.Add(k, review.Master.ParamDic[k]);
            param = detail?.ParamDic ?? new Dictionary<string, object>();
            param["detail"] = detail;
            // The {0} placeholder is left for later formatting. For example, a master ID of 42
            // gives "{0}.ID=42".
            param["nodeCnd"] = "{0}.ID=" + xMasterID;
            param["masterNodePath"] = xMasterPath;
        }

        return new ViewModel()
        {
            { "FormContainer",formContainer},
            { "Detail",detail },
            { "Params",param }
        };
    }
    #endregion


    #region ConvertPurchaseReviewRowToViewModel
    /// <summary>
    /// The six fixed fields are set first, then every key of the row is copied over them. A row key
    /// such as "Name" therefore overwrites the fixed value.
    /// </summary>
    public ViewModel ConvertPurchaseReviewRowToViewModel(ReviewRow xInput)
    {
        ViewModel obj = new ViewModel()
        {
            { "ID" , xInput.ID },
            { "Name" , xInput.Name },
            { "Code" , xInput.Code },
            { "MasterCode" , xInput.MasterCode },
            { "MasterCodeName" ,xInput.MasterCodeName },
            { "MasterName" , xInput.MasterName }
        };

        foreach (string key in xInput.Keys)
            obj[key] = xInput[key];

        return obj;
    }
    #endregion


    #region GetPurchaseReqList

    /// <summary>
    /// Uses the same reset, build, then set-values order as the review form, with the purchase
    /// agent factory supplying the agent field.
    /// </summary>
    public IFormFieldContainer GetPurchaseReqComplimentList(ViewModel xFiltersValue = null)
    {
        FormFieldCollection FormFieldCollection = new FormFieldCollection();
        IFormFieldContainer pFormContainer = FormFieldCollection.AddPurchaseReqComplimentSideView(
            CPersonMgr.GetFactory<IPurchaseAgent>())?.Reset();
        pFormContainer.BuildControls();
        if (xFiltersValue != null)
            pFormContainer.SetValues(xFiltersValue);
        return pFormContainer;
    }


    /// <summary>
    /// Copies the list proxy field for field, with no lookups or defaults.
    /// </summary>
    public ViewModel ConvertPurchaseReqComplimentProxyToViewModel(PurchaseReqComplimentProxy model)
    {
        return new ViewModel()
        {
            {"ID", model.ID },
            {"DocNo", model.DocNo },
            {"DocDate", model.DocDate },
            {"DocType", model.DocType },
            {"PlaceName", model.PlaceName },
            {"ProjectName", model.ProjectName },
            {"DocStatus", model.DocStatus},
            {"DocStatusTitle", model.DocStatusTitle },
            {"StockName", model.StockName },
            {"Comments", model.Comments },
            {"PurchaseReqComplimentStatus", model.PurchaseReqComplimentStatus },
            {"RefDocNo", model.RefDocNo },
            {"AttachmentCount", model.AttachmentCount },
            {"CreatorName", model.CreatorName },
            {"EditorName", model.EditorName }
        };
    }
    #endregion

    #region GetPurchaseReqCompliment

    /// <summary>
    /// ID 0 asks for a new, unsaved document created through CInvReqBase.New; any other ID is
    /// loaded asynchronously.
    /// </summary>
    public async Task<CPurchaseReqCompliment> GetPurchaseReqCompliment(int xID)
    {
        if (xID == 0)
            return CInvReqBase.New(typeof(CPurchaseReqCompliment), null) as CPurchaseReqCompliment;
        return await CPersistable.GetXAsync<CPurchaseReqCompliment>(xID);
    }

    /// <summary>
    /// Returns null for a null model. Place, Project, SubSb, Center and Stock each become a nested
    /// ViewModel, or null when unset. Each of the first four also gets a DisplayName string that
    /// defaults to "".
    /// </summary>
    public ViewModel ConvertPurchaseReqComplimentToViewModel(CPurchaseReqCompliment xModel, bool xGetRefDocs = false)
    {
        if (xModel == null)
            return null;

        // RefDocID values of zero or below are reported as -1. Readonly is true for every status
        // except Editable. The RefDoc entry is always present and builds its title from the same
        // Persian label pattern as the RefDocs rows below.
        ViewModel obj = new ViewModel
            {
                {"ID", xModel.ID },
                {"CanGenerateInvReqOut" , xModel.CanGenerateInvReqOut },
                {"InvReqOutChildExist" , xModel.InvReqOutChildExist },
                {"PurchaseReqComplimentStatus" , xModel.PurchaseReqComplimentStatus },
                {"PurchaseReqComplimentStatusTitle" , xModel.PurchaseReqComplimentStatusTitle },
                {"UserAllowEditConfirmed" , xModel.UserAllowEditConfirmed() },
                {"PlaceDsc" , xModel?.Place?.DisplayName ?? "" },
                {"Place" , xModel?.Place == null ? null :
                new ViewModel
                {
                    {"ID",xModel.Place.ID},{"Name",xModel.Place.Name},{"Code",xModel.Place.Code},{"CodeName",xModel.Place.CodeName }
                } },
                {"IsClosed", xModel?.IsClosed ?? false },
                {"ProjectDsc" , xModel?.Project?.DisplayName ?? "" },
                {"Project" , xModel?.Project == null ? null :
                new ViewModel
                {
                    {"ID",xModel.Project.ID},{"Name",xModel.Project.Name},{"Code",xModel.Project.Code},{"CodeName",xModel.Project.CodeName}
                } },
                {"SubSbDsc" , xModel?.SubSb?.DisplayName ?? "" },
                {"SubSb" , xModel?.SubSb == null ? null :
                new ViewModel
                {
                    {"ID",xModel.SubSb.ID},{"Name",xModel?.SubSb?.Name},{"Code",xModel?.SubSb?.Code},{"CodeName",xModel?.SubSb?.CodeName}
                } },
                {"CenterDsc" , xModel?.Center?.DisplayName ?? "" },
                {"Center" , xModel?.Center == null ? null :
                new ViewModel
                {
                    {"ID",xModel.Center.ID},{"Name",xModel.Center.Name},{"Code",xModel.Center.Code},{"CodeName",xModel.Center.CodeName}
                } },
                {"UserAllowConfirm" , xModel?.UserAllowConfirm()??false },
                {"DocDate" , xModel?.DocDate ?? "" },
                {"DocNo" , xModel?.DocNo ?? 0 },
                {"ObjVer" , xModel?.ObjVer ?? 0 },
                {"Comments" , xModel?.Comments ?? "" },
                {"DocStatus" , xModel!.DocStatus },
                {"DocStatusTitle" , xModel!.DocStatusTitle },
                {"DocType" , xModel!.DocType },
                {"DocTypeTitle" , xModel!.DocTypeTitle },
                {"ClassName" , xModel!.ClassName },
                {"StockName" , xModel!.StockName },
                {"Stock" , xModel?.Stock == null ? null :
                new ViewModel
                {
                    {"ID",xModel.Stock.ID},{"Name",xModel.Stock?.Name},
                    {"InAdjust",xModel.Stock.InAdjust},
                    {"AdjustDate",xModel.Stock?.AdjustDate},
                    {"PricingDate",xModel.Stock?.PricingDate}
                } },
                {"RefDocID" , xModel.RefDocID > 0 ? xModel.RefDocID : -1 },
                {"Readonly", xModel.DocStatus!= EDocStatus.Editable  },
                {"RefDoc" ,  new ViewModel
                    {
                        { "ID", xModel?.RefDocID ?? -1 },
                        { "DocDate", xModel?.RefDocDate},
                        { "DocNo", xModel?.RefDocNo },
                        { "DocTypeTitle", $"درخواست شماره {xModel?.RefDocNo} - تاريخ {xModel?.RefDocDate}"},
                        { "Comments", xModel?.RefDoc?.Comments ?? "" },
                    }
                },
                {"DocDescription" , xModel?.DocDescription }
            };

        // Each item goes through ConvertInvReqItemToViewModel, kept at the same index it has in
        // Items.ToList().
        ViewModel[] items = new ViewModel[xModel!.Items.Count];

        for (int i = 0; i < xModel!.Items.Count; i++)
        {
            CInvReqItem item = xModel!.Items.ToList()[i];
            items[i] = ConvertInvReqItemToViewModel(item);
        }

        obj["Items"] = items;



        // Candidate reference documents are InvReqIn documents dated within the current year's
        // start and end dates, with DocStatus above 1. They are limited to the current stock when
        // one is set and ordered newest first, by date and then by number.
        if (xGetRefDocs)
        {
            CStock stock = CInventoryMgr.Instance().CurrentStock;
            string strStartDate = CKernelMgr.Instance().CurrentYear.StartDate;
            string strEndDate = CKernelMgr.Instance().CurrentYear.EndDate;
            string cond = null;
            // cond starts as null, so the first Merge builds the condition from the two parts
            // alone.
            cond = Condition.Merge(cond,
                Condition.Make("{0}.GenericDoc.DocDate", strStartDate, strEndDate),
                Condition.MakeGreaterThan("{0}.GenericDoc.DocStatus", "1"));

            if (stock != null)
                cond = Condition.Merge(cond, $"{{0}}.Stock.ID={stock.ID}", true);

            IList arr = CGoodMgr.Instance().GetDocList2Array(
                "InvReqIn", "{0}.ID, {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo, {0}.GenericDoc.Comments",
                $"{cond} Order By {{0}}.GenericDoc.DocDate Desc, {{0}}.GenericDoc.DocNo Desc");
            IList resArr = new ArrayList();
            // Each row is an object array whose columns follow the select list: ID, DocDate,
            // DocNo, Comments.
            foreach (object[] row in arr)
            {
                string docDate = Convert.ToString(row[1]);
                int docNo = Convert.ToInt32(row[2]);
                ViewModel invReqIn = new ViewModel
                {
                    { "ID", Convert.ToInt32(row[0]) },
                    { "DocDate", Convert.ToString(row[1]) },
                    { "DocNo", Convert.ToInt32(row[2]) },
                    { "DocTypeTitle", $"درخواست شماره {docNo} - تاريخ {docDate}" },
                    { "Comments", Convert.ToString(row.GetValue(3)) }
                };
                resArr.Add(invReqIn);
            }

            obj["RefDocs"] = resArr;
        }

        return obj;
    }
    #endregion

}
