/*
 * Declares the purchase-side contract: looking up and maintaining goods, handling purchase
 * documents with their items and apx entries, handling purchase requests and request compliments,
 * keeping apx reference data, building a review report and importing from Excel. Conversions
 * between domain objects and ViewModel are mostly synchronous, while loading and saving return
 * tasks. Document methods take a System.Type to pick the concrete purchase document class.
 * ChangeStatusPurchaseDoc and ChangeStatusPurchaseRequest receive an NHibernate ISession from the
 * caller, so they act within a session the caller already holds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.WebData.Model;
using Solvorio.WebData.RestApiResult;

namespace Solvorio.WebData.Repositories;

public interface IPurchaseRepository
{
	/// <summary>
	/// Here xShowIdle defaults to false, the opposite of the person list getters, and xCode
	/// defaults to 0.
	/// </summary>
	Task<IList<IGoodNode>> GetGoods(bool xShowIdle = false, int xCode = 0);
	/// <summary>
	/// All four parameters have defaults, so GetGood() with no arguments is a valid call.
	/// </summary>
	Task<IGoodNode> GetGood(int xId = 0, bool xIsLeaf = false, int xParentID = 0, int xBizRefID = 0);
	Task<bool> DeleteGood(int xID, bool xIsLeaf);
	Task<IGoodNode> MergeGood(int xSourceGoodID, int xDestinationGoodID);
	Task<IList<IGoodNode>> GetGoodNodes(string cnd = "");
	/// <summary>
	/// Returns the list container synchronously; xFiltersValue is null when no filter model is
	/// given.
	/// </summary>
	IFormFieldContainer GetPurchaseDocsList(System.Type PurchaseDocType, ViewModel xFiltersValue = null);
	Task<CAbstractPurchaseDoc> GetPurchaseDoc(System.Type xPurchaseDocType, int xID = 0);
	string GetRelatedKeyToFactory(LookupInfo xLookupInfo);
	Task<IList<string>> GetHints(System.Type xPurchaseDocType);
	/// <summary>
	/// Only xSubjDocID is required. The date and document-number ranges default to empty strings,
	/// xSubsbs and xCurrentUser to null, and xDocKind to 0.
	/// </summary>
	Task<IList<ViewModel>> GetPriceRemained(int xSubjDocID, string xFromDate = "", string xToDate = "", int[] xSubsbs = null, IUser xCurrentUser = null, string xFromDocNo = "", string xToDocNo = "", int xDocKind = 0, string xSubjectClass = "", bool xIsPaySbjItem = false);

	ViewModel ConvertPurchaseDocToViewModel(CAbstractPurchaseDoc xPurchaseDoc);
	ViewModel ConvertPurchaseDocItemToViewModel(CPurchaseDocItem xPurchaseDocItem);
	Task<IList<ViewModel>> GetPurchaseDocsBriefList(System.Type PurchaseDocType);
	/// <summary>
	/// Takes the existing document plus the model and returns a CAbstractPurchaseDoc;
	/// xSomeEditOnConfirm defaults to false.
	/// </summary>
	CAbstractPurchaseDoc ConvertViewModelToPurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc, ViewModel xModel, bool xSomeEditOnConfirm = false);
	/// <summary>
	/// Item and apx conversions receive the parent document and a list of edited ids supplied by
	/// the caller.
	/// </summary>
	CPurchaseDocItem ConvertViewModelToPurchaseDocItem(ViewModel xInput, CAbstractPurchaseDoc xPurchaseDoc, List<int> xEditedIds);
	CAbstractPurchaseDocApx ConvertViewModelToPurchaseDocApx(ViewModel xModel, CAbstractPurchaseDoc xPurchaseDoc, List<int> xEditedIds);
	/// <summary>
	/// Reads one JSON element, passed as i, into a CRcvPayDoc; here the edited-id list is typed
	/// IList&lt;int&gt; rather than List&lt;int&gt;.
	/// </summary>
	CRcvPayDoc ConvertJsonToDocItem(CAbstractPurchaseDoc xPurchaseDoc, System.Text.Json.JsonElement i, IList<int> xEditedIds);
	CAbstractPurchaseDoc ChangeStatusPurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc, NHibernate.ISession xDbs);
	/// <summary>
	/// Save and set-idle both return CalrenorOkResult and take a warning-ignore flag that defaults
	/// to false; save also takes xIsChangeState, which defaults to false.
	/// </summary>
	Task<CalrenorOkResult> SavePurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc, bool xIgnoreWarning = false, bool xIsChangeState = false);
	Task<CalrenorOkResult> SetIdlePurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc, bool IgnoreWarning = false);
	CPurchaseDocItem GetPreInvoiceItem(string xDocDate, int xGoodID, int xBatchID);
	Task<CSubSb> GetPurchaseDocVendorSubs(System.Type xPurchaseDocType, int xID = 0);
	IFormFieldContainer GetPurchaseReqList(ViewModel xFiltersValue = null);
	ViewModel ConvertPurchaseReqsProxyToViewModel(PurchaseReqProxy xItem);
	ViewModel ConvertPurchaseRequestToViewModel(CPurchaseReq xItem, bool xGetRefDocs = false);
	ViewModel ConvertInvReqItemToViewModel(CInvReqItem xModel);
	Task<CPurchaseReq> GetPurchaseRequest(int xID = 0);
	/// <summary>
	/// GetPurchaseRequest and GetxPurchaseRequest have the same signature, and both default xID to
	/// 0.
	/// </summary>
	Task<CPurchaseReq> GetxPurchaseRequest(int xID = 0);
	Task<CPurchaseReq> SavePurchaseRequest(CPurchaseReq xPurchaseReq, bool xIsChangeStatus = false);
	Task<CPurchaseReq> ConvertViewModelToPurchaseRequest(CPurchaseReq xPurchaseReq, ViewModel xModel);
	CInvReqBase ChangeStatusPurchaseRequest(CInvReqBase xPurchaseReq, NHibernate.ISession xDbs);
	/// <summary>
	/// Takes a purchase request id and the target purchase document type and returns an IGoodDocRef
	/// task.
	/// </summary>
	Task<IGoodDocRef> GeneratePurchaseDoc(int xPurchaseRequestID, System.Type xPurchaseDocType);
	Task<IList<CPurchaseApxRef>> GetApxRefs();
	Task<CPurchaseApxRef> GetApxRef(int xID);
	ViewModel ConvertApxRefToViewModel(CPurchaseApxRef apxRef);
	ViewModel ConvertApxToViewModel(CAbstractPurchaseDocApx xApx);
	CPurchaseApxRef ConvertViewModelToApxRef(CPurchaseApxRef xApxRef, ViewModel xModel);
	Task<CPurchaseApxRef> SaveApxRef(CPurchaseApxRef xApx);
	Task<bool> DeleteApxRef(int xID);
	/// <summary>
	/// Only the review kind is required: filters, detail name and master path default to null, and
	/// xMasterID defaults to 0.
	/// </summary>
	Task<ViewModel> RptPurchaseReviewFactory(ERptPurchaseReview xSaleTypeReview, ViewModel xFiltersValue = null, string xDetailName = null, int xMasterID = 0, string xMasterPath = null);
	ViewModel ConvertPurchaseReviewRowToViewModel(Tree.ReviewRow xInput);
	IFormFieldContainer GetPurchaseReqComplimentList(ViewModel xFiltersValue = null);
	ViewModel ConvertPurchaseReqComplimentProxyToViewModel(PurchaseReqComplimentProxy model);
	Task<CPurchaseReqCompliment> GetPurchaseReqCompliment(int xID);
	ViewModel ConvertPurchaseReqComplimentToViewModel(CPurchaseReqCompliment xModel, bool xGetRefDocs = false);
	Task<CPurchaseReqCompliment> ConvertViewModelToPurchaseReqCompliment(CPurchaseReqCompliment xPurchaseReq, ViewModel xModel);
	Task<CPurchaseReqCompliment> SavePurchaseReqCompliment(CPurchaseReqCompliment xPurchaseReq, bool xIsChangeStatus = false);
	Task<CInvReqOut> GenerateInvReqOut(int xPurchaseReqComplimentID);
	/// <summary>
	/// Returns Task&lt;object&gt;. Places, Projects and Centers are passed as plain strings, and
	/// xDocKind uses AccessControl.EDocKind.
	/// </summary>
	Task<object> SavePurchaseDocFromExcel(List<ViewModel> xModels, bool xIsRejectInvoice, string Places, string Projects, string Centers, List<ViewModel> xColumns, AccessControl.EDocKind xDocKind);
}
