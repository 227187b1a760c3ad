/*
 * Declares the sale-side contract: customers and agents, goods, sale orders and sale documents
 * with their items and apx entries, document copying, price-remained and debit-credit queries, apx
 * reference data, a review report, Excel import and an amount-with-tax calculation. Its shape
 * follows the purchase contract: a System.Type argument picks the concrete document class, and
 * ViewModel is the transfer form. ChangeStatusSaleDoc acts within an NHibernate ISession supplied
 * by the caller.
 */
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Good;
using Solvorio.Tree;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solvorio.WebData.Model;
using Solvorio.WebData.RestApiResult;
using Solvorio.Sale;
using Solvorio.Common;
using Solvorio.Market;
namespace Solvorio.WebData.Repositories;
public interface ISaleRepository
{
    /// <summary>
    /// Returns Task&lt;bool?&gt;, so null is a possible result besides true and false; xDocId
    /// defaults to 0.
    /// </summary>
    Task<bool?> DeleteSaleOrder(System.Type xSaleDocType, int xDocId = 0);
    Task<CPerson> GetCustomer(int xId = 0);
    Task<IList<IPersonNode>> GetCustomers(string cnd = "");
    /// <summary>
    /// Unlike the purchase GetGoods, xCode here is a double, and the extra price-URL, sale-price
    /// and work-type arguments default to false or 0.
    /// </summary>
    Task<IList<IGoodNode>> GetGoods(bool xShowIdle = false, double xCode = 0, bool xHasPriceUrl = false, int xSalePriceID = 0, bool xGetGoodByWorkType = false);
    Task<IList<IGoodNode>> GetGoodNodes(string cnd = "");
    Task<IGoodNode> GetGood(int xId = 0, bool xIsLeaf = false, int xParentID = 0, int xBizRefID = 0);
    Task<bool> DeleteGood(int xID, bool xIsLeaf);
    Task<IGoodNode> MergeGood(int xSourceGoodID, int xDestinationGoodID);
    /// <summary>
    /// GetX defaults to false.
    /// </summary>
    Task<CSaleOrder> GetSaleOrder(System.Type xSaleDocType, int xDocId = 0, bool GetX = false);
    /// <summary>
    /// Takes several source document ids, a target type and a date. The two price flags default to
    /// false, xComments to empty and xSalePriceID to 0.
    /// </summary>
    Task<ViewModel> CopySaleDoc(IList<int> xSaleDocIds, System.Type xSaleDocType, string xDocDate, bool xIsNewSalePrice = false, bool xIsOldPrice = false, string xComments = "", int xSalePriceID = 0);
    /// <summary>
    /// Takes source and target items srci and dsti with a quantity qty. copyUnitAmount defaults to
    /// true and asRefDoc to false. extraAction defaults to null and takes two IGoodDocRefItem
    /// values and a bool.
    /// </summary>
    Task<ViewModel> CopySaleDocItem(CSaleDocItem srci, CSaleDocItem dsti, double qty, bool asRefDoc = false, bool copyUnitAmount = true, System.Action<IGoodDocRefItem, IGoodDocRefItem, bool> extraAction = null);
    IFormFieldContainer GetSaleOrdersList(System.Type SaleDocType, ViewModel xFiltersValue = null);
    /// <summary>
    /// xCustomerNode is typed as object, so any node type can be passed.
    /// </summary>
    Task<IPerson> SaveCustomer(IPerson xCustomer, object xCustomerNode);

    Task<IPerson> GetAgent(System.Type xSaleDocType, int xCustomerID);
    IFormFieldContainer GetSaleDocsList(System.Type SaleDocType, ViewModel xFiltersValue = null);
    string GetRelatedKeyToFactory(LookupInfo xLookupInfo);
    Task<CalrenorOkResult> SaveSaleDoc(CAbstractSaleDoc xSaleDoc, bool xIgnoreWarning = false, bool xIsChangeState = false);
    CAbstractSaleDoc ChangeStatusSaleDoc(CAbstractSaleDoc xSaleDoc, NHibernate.ISession xDbs);
    /// <summary>
    /// TaxGovInp is a nullable ETaxGovDocInp that is null by default.
    /// </summary>
    Task<CAbstractSaleDoc> GetSaleDoc(System.Type xSaleDocType, int xID = 0, ETaxGovDocInp? TaxGovInp = null);
    Task<IList<ViewModel>> GetSaleDocsBriefList(System.Type xSaleDocType);
    Task<CSubSb> GetSaleDocCustomerSubs(System.Type xSaleDocType, int xID = 0);
    Task<IList<ViewModel>> GetPriceRemained(int xSubjDocID, string xFromDate = "", string xToDate = "", int[] xSubsbs = null, IUser xCurrentUser = null, string xFromDocNo = "", string xToDocNo = "", int xDocKind = 0, string xSubjectClass = "", bool xIsRcvSbjItem = false);
    Task<IList<string>> GetHints(System.Type xSaleDocType);
    ViewModel SaleDocBriefToViewModel(CSaleDocBrief doc);
    ViewModel SaleDocToViewModelForPriceRemained(CAbstractSaleDoc doc);
    ViewModel ConvertSaleDocToViewModel(CAbstractSaleDoc xSaleDoc);
    ViewModel ConvertSaleDocItemToViewModel(CSaleDocItem xSaleDocItem);
    CAbstractSaleDoc ConvertViewModelToSaleDoc(CAbstractSaleDoc xSaleDoc, ViewModel xModel, bool xSomeEditOnConfirm = false);
    CSaleDocItem ConvertViewModelToSaleDocItem(ViewModel xInput, CAbstractSaleDoc xSaleDoc, List<int> xEditedIds);
    /// <summary>
    /// The argument order differs from the purchase version: the JSON element comes first, then the
    /// document.
    /// </summary>
    CRcvPayDoc ConvertJsonToDocItem(System.Text.Json.JsonElement i, CAbstractSaleDoc xSaleDoc, List<int> xEditedDocIds);
    Task<ViewModel> GetGoodBriefInformation(int xGoodID, string xSaleDocType);
    Task<CalrenorOkResult> SetIdleSaleDoc(CAbstractSaleDoc xSaleDoc, bool IgnoreWarning = false);
    /// <summary>
    /// Returns Task&lt;double&gt;; xAgentIsDebited defaults to false.
    /// </summary>
    Task<double> GetDebitedCreditRemain(System.Type xSaleDocType, int xCustomerID, int xAgentID, int xSaleDocID, bool xAgentIsDebited = false);
    IFormFieldContainer GetSalePriceList(ViewModel xFiltersValue = null);
    Task<IList<CApxRef>> GetApxRefs();
    Task<CApxRef> GetApxRef(int xID);
    ViewModel ConvertApxRefToViewModel(CApxRef apxRef);
    ViewModel ConvertApxToViewModel(CAbstractSaleDocApx xApx);
    CApxRef ConvertViewModelToApxRef(CApxRef xApxRef, ViewModel xModel);
    Task<CApxRef> SaveApxRef(CApxRef xApx);
    Task<bool> DeleteApxRef(int xID);
    Task<ViewModel> RptSaleReviewFactory(ERptSaleReview xSaleTypeReview, ViewModel xFiltersValue = null, string xDetailName = null, int xMasterID = 0, string xMasterPath = null);
    ViewModel ConvertSaleReviewRowToViewModel(Tree.ReviewRow xInput);
    /// <summary>
    /// Differs from the purchase Excel import in having no Centers string.
    /// </summary>
    Task<object> SaveSaleDocFromExcel(List<ViewModel> xModels, bool xIsRejectInvoice, string Places, string Projects, List<ViewModel> xColumns, AccessControl.EDocKind xDocKind);
    Task<object> SaveSaleDocApxFromExcel(List<ViewModel> xModels, bool xIsRejectInvoice, List<ViewModel> xColumns);
    /// <summary>
    /// Takes an existing item and a target amount with tax, and returns the result as a ViewModel
    /// task.
    /// </summary>
    Task<ViewModel> CalcAmountWithTax(CSaleDocItem xSaleDocItem, double xAmountWithTax);
}
