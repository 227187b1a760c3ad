/*
 * Declares the inventory data-access contract the web layer works through: stores, goods and their
 * batches, inventory requests, inventory document kinds and documents, pricing runs, adjustments,
 * good turnover and BOM lists. Most lookups, saves, deletes and merges return Tasks, and many are
 * paired with converters that turn a domain object into a ViewModel and back. Several list members
 * instead return an IFormFieldContainer synchronously, optionally narrowed by a filter ViewModel.
 * The only state visible on the contract is the ErrorReport property.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public interface IInventoryRepository
    {
        /// <summary>
        /// The contract's only property, and it is read-write, so any holder of the repository can
        /// read or replace the report it carries; which members fill it depends on the
        /// implementation.
        /// </summary>
        Solvorio.Common.CReport2 ErrorReport { get; set; }

        Task<IList<Solvorio.Inventory.CStock>> GetStocks();

        Task<IList<Solvorio.Inventory.CStock>> GetPermittedStocksList();

        Task<IList<Solvorio.Inventory.CStock>> GetGoodStocks(int xGoodID);

        /// <summary>
        /// Returns IEnumerable rather than IList like the neighbouring lookups, so a caller that
        /// needs a count or an index must materialise it first.
        /// </summary>
        Task<IEnumerable<IGoodNode>> GetStockGoodGroups(int xStockID);

        Task<Solvorio.Inventory.CStock> GetStock(int xID = 0);

        /// <summary>
        /// The nullable bool gives three possible outcomes, so a caller testing only true or false
        /// must also decide how to treat null.
        /// </summary>
        Task<bool?> SetCurrentStock(int xID);

        /// <summary>
        /// The ViewModel-to-stock direction is awaited while the reverse converter below is
        /// synchronous, so the two cannot be chained in one plain expression.
        /// </summary>
        Task<Solvorio.Inventory.CStock> ConvertViewModelToStock(Solvorio.Inventory.CStock xStock, Solvorio.Common.ViewModel xModel);

        Solvorio.Common.ViewModel ConvertStockToViewModel(Solvorio.Inventory.CStock xStock, bool xIsBrief = false);

        /// <summary>
        /// Every parameter is optional, so GetGoods() is a valid call; named arguments such as
        /// GetGoods(xStockID: 3) set one filter and leave the others at their defaults.
        /// </summary>
        Task<IList<Solvorio.Good.IGoodNode>> GetGoods(bool xShowIdle = false, int xStockID = 0, bool xIsBatchTree = false, int xCode = 0);

        /// <summary>
        /// The string filters default to "" rather than null, so an implementation comparing
        /// against "" sees omitted arguments as empty.
        /// </summary>
        Task<IList<CBatch>> GetGoodBatchs(int xGoodID = 0, string Barcode = "", string Type = "");

        Task<CBatch> SaveGoodBatch(CBatch xBatch);

        Task<bool> DeleteGoodBatch(int xID);

        Task<IList<Solvorio.Good.IGoodNode>> GetGoodNodes(string cnd = "");

        Task<IList<string>> GetGoodBarnd();
        Task<IList<string>> GetGoodMadeIn();

        Task<Solvorio.Good.IGoodNode> GetGood(int xId = 0, bool xIsLeaf = false, int xParentID = 0);

        /// <summary>
        /// Both IDs are plain ints, so the compiler cannot catch swapped arguments; named arguments
        /// keep the source and destination order explicit.
        /// </summary>
        Task<Solvorio.Good.IGoodNode> MergeGood(int xSourceGoodID, int xDestinationGoodID);


        Task<Solvorio.Inventory.CStock> SaveStock(Solvorio.Inventory.CStock xStock);

        Task<bool> DeleteGood(int xID, bool xIsLeaf = false);

        Task<bool> DeleteStock(int xID);


        /// <summary>
        /// The request kind is chosen at run time through a System.Type argument rather than a
        /// generic parameter, and the list comes back synchronously as a form container.
        /// </summary>
        IFormFieldContainer GetInvRequests(Type xInvReqType, ViewModel xFiltersValue = null);

        Task<bool> DeleteRequest(Type xRequestType, int xID);

        Task<CInvReqBase> GetGoodRequest(int xID = 0);

        Task<CInvReqBase> GetPurchaseRequest(int xID = 0);

        Task<CInvReqBase> GoodOrderReportItems(int xGoodID = 0);


        Task<CInvReqBase> SetInvRequestRefDoc(CInvReqBase xinvReq, int xRefDocID = 0);


        /// <summary>
        /// As in DeleteRequest, the Type argument travels alongside the request object instead of
        /// being read from it.
        /// </summary>
        Task<CInvReqBase> SaveInvRequest(Type xRequestType, Solvorio.Inventory.CInvReqBase xInvReqBase, bool xIsChangeStatus = false);

        Task<CInvReqBase> ConvertViewModelToInvRequest(Solvorio.Inventory.CInvReqBase xInvReqBase, Solvorio.Common.ViewModel xModel);

        ViewModel ConvertInvRequestProxyToViewModel(Solvorio.Inventory.InvReqProxy xInvReqBase);

        ViewModel ConvertIGoodRefDocToViewModel(Solvorio.Good.IGoodDocRef xIGoodDocRef);

        Common.ViewModel ConvertInvRequestToViewModel(Solvorio.Inventory.CInvReqBase xInvReqBase, bool xGetRefDocs = false);



        Task<IList<CInvDocKind>> GetInvDocKinds(string cnd = "");

        Task<IList<CInvDocKind>> GetInvDocKindItemList(EInvDocType xInvDocType);

        Task<CInvDocKind> GetInvDocKind(int xID = 0);

        /// <summary>
        /// Rows come back as untyped object arrays, so callers must know each column's position and
        /// cast its value.
        /// </summary>
        Task<IList<object[]>> GetListInvDocKind(EInvDocType xInvDocType, int xInvDocKindID, bool xPricedDoc, bool xIsNew);

        IFormFieldContainer GetInvDocKindList(ViewModel xFiltersValue = null);

        Task<IList<object[]>> GetDirectGoodOutKinds();

        Task<CInvDocKind> SaveInvDocKind(CInvDocKind xInvDocKind);

        Task<int> SetInvDocsAccounts(CInvDocKind xInvDocKind);

        Task<CInvDocKind> MergeInvDocKind(int xFirstInvDocKindID, int xSecondInvDocKindID, string xSelectedName);

        Task<bool> DeleteInvDocKind(int xID);

        Task<CInvDocKind> ConvertViewModelToInvDocKind(Solvorio.Inventory.CInvDocKind xInvDocKind, Solvorio.Common.ViewModel xModel);

        ViewModel ConvertInvDocKindToViewModel(Solvorio.Inventory.CInvDocKind xInvDocKind, bool xSetInvDocsAccounts = false, bool xIsList = false, bool xGetx = false);

        ViewModel ConvertInvDocProxyToViewModel(Solvorio.Inventory.InvDocProxy xInvDoc, bool xIsDetail = false);

        Task<ViewModel> ConvertInvDocToViewModel(Solvorio.Inventory.CInvDoc xInvDoc, bool xGetRefDocs = false, bool xPricedDoc = false, bool xIsNew = false);

        /// <summary>
        /// When xInvDocType is omitted it becomes EInvDocType.OpenInventory, so callers converting
        /// any other document type must pass it explicitly.
        /// </summary>
        Task<CInvDoc> ConvertViewModelToInvDoc(Solvorio.Inventory.CInvDoc xInvDoc, Solvorio.Common.ViewModel xModel, EInvDocType xInvDocType = EInvDocType.OpenInventory, bool xPricedDoc = false);

        IFormFieldContainer GetInvDocs(EInvDocType xInvDocType, bool xPriced, ViewModel xFiltersValue = null);


        /// <summary>
        /// All six parameters are required, and the document's previous status and quantity status
        /// are passed separately from the document itself.
        /// </summary>
        Task<Solvorio.Inventory.CInvDoc> SaveInvDoc(EInvDocType xInvDocType, Solvorio.Inventory.CInvDoc xInvDoc, bool xIsChangeStatus, bool xPricedDoc, EDocStatus xOldDocStatus, EQtyStatus xOldQtyStatus);


        Task<CInvDoc> GetInvDoc(EInvDocType xInvDocType, int xID = 0);

        Task<String> GetSupplyForGood(int xGoodID, int xStockID, int xPackingID);

        Task<string> CheckForRefQty(CInvDoc xInvDoc); 

        Task<Solvorio.Inventory.CInvDoc> SetInvDocRefDoc(Solvorio.Inventory.CInvDoc xinvDoc, int xRefDocID = 0);

        Task<string> SaveConvertToInvDocs(ViewModel model);
        Task<string> SaveClosingDocs(ViewModel model);

        Task<IList<Solvorio.Common.TextValue>> GetListInvDocRefBizType(EInvDocType xInvDocType, int xInvDocKindID, bool xPricedDoc);

        /// <summary>
        /// Overload keyed by document type, kind ID and document ID; the next overload takes the
        /// CInvDoc itself, and argument types alone pick between them.
        /// </summary>
        Task<IList<ViewModel>> GetListInvDocRefDocs(EInvDocType xInvDocType, int xInvDocKindID, bool xPricedDoc, string xRefBizTypeSelectedValue, int xInvDocID);

        Task<IList<ViewModel>> GetListInvDocRefDocs(Solvorio.Inventory.CInvDoc xInvDoc, bool xPricedDoc, string xRefBizTypeSelectedValue);

        Task<bool> DeleteInvDoc(EInvDocType xInvDocType, int xID);


        //InvPricings 

        Task<IList<Solvorio.Inventory.CInvPricing>> GetGoodOutInvPricing();


        Task<CInvPricing> GetLastInvPricing(int xStockID = 0, bool xWithItems = false);

        Task<bool> UndoPricing(int xID);

        Task<bool> GenerateGenLdPricing(int xID);

        Task<bool> DeleteGenLdPricing(int xID);


        //Adjust 
        Task<CInvAdjust> SaveInvAdjust(CInvAdjust xInvAdjust);

        Task<bool> CheckAdjusts4Edit(CInvAdjust xInvAdjust, int xLevel);

        Task<bool> UndoAdjust(int xID, int xNextLastID);

        Task<CInvAdjust> GetInvAdjust(int xID = 0);

        /// <summary>
        /// With no arguments only this overload applies, since the CInvDoc-taking one below needs
        /// its adjust; a null first argument binds to that one, because null cannot convert to int.
        /// </summary>
        Task<IList<CInvAdjustItem>> GetInvAdjustItems(int xID = 0, int xLevel = 0);

        Task<IList<CInvAdjustItem>> GetInvAdjustItems(CInvAdjust xInvAdjust, int xLevel = 0);


        /// <summary>
        /// Both the end date and the set of good IDs arrive as single strings rather than typed
        /// values.
        /// </summary>
        Task<string> SaveGoodOutPricing(string xToDate, string GoodIds, bool xUndoLastInvPricing);


        /// <summary>
        /// میانگین قیمت خرید کالا در زمان خروج
        /// </summary>
        /// <param name="xDbs"></param>
        /// <param name="xGoodID"></param>
        /// <param name="xToDate"></param>
        /// <param name="xFromDate"></param>
        Task<double> GetAverageGoodInUnitAmount(Solvorio.Common.DBSession xDbs,  string xFromDate = "", string xToDate = "", bool xOverwriteAmount = false, bool xCurrentStockOnly = false, Solvorio.Inventory.CStock xStock = null, int xGoodID=0);

        Solvorio.Common.ViewModel ConvertInvPricingToViewModel(Solvorio.Inventory.CInvPricing xInvPricing);

        /// <summary>
        /// The inventory variant requires a target quantity status as well as a document status; a
        /// class implementing both repositories carries this and the kernel ChangeStatusDocs as two
        /// overloads.
        /// </summary>
        Task<Tuple<int, string>> ChangeStatusDocs(int[] xIDs, Solvorio.Kernel.EDocStatus xToStatus, Solvorio.Inventory.EQtyStatus ToQtyStatus, bool xPricedDoc = false, bool xUseSessionForLoad = false, IUser xCurrentUser = null);


        /// <summary>
        /// گردش کالا
        /// </summary>

        IFormFieldContainer GetGoodTurnList(ViewModel xFiltersValue = null);

        ViewModel ConvertGoodTurnToViewModel(Solvorio.Inventory.CGoodTurn xGoodTurn);

        /// <summary>
        /// When the conditions are appropriate, it returns LookupInfo.ExconditionData(id->id)
        /// Otherwise, it returns ExconditionData(null->null)
        /// </summary>
        /// <param name="xLookupInfo"></param>
        /// <returns></returns>
        string GetRelatedKeyToFactory(LookupInfo xLookupInfo);

        /// <summary>
        /// قرار گیری کالا در فهرست فهرستبهای فهرست بهای کارخانه 
        /// </summary>
        IFormFieldContainer GetBOMs(Solvorio.Common.ViewModel xFiltersValue = null);


        ViewModel ConvertBomToViewModel(Solvorio.Good.CBOM xBom);

        /// <summary>
        /// Unlike the other ViewModel-to-entity converters, this one receives no existing entity
        /// and builds its result from the ViewModel alone.
        /// </summary>
        Task<Solvorio.Good.CBOM> ConvertViewModelToBom(Solvorio.Common.ViewModel xViewModel);

        /// <summary>
        /// Saved and deleted BOMs are passed together in one call, and the result pairs a flag with
        /// a count.
        /// </summary>
        Task<Tuple<bool, int>> SaveBOMList(List<CBOM> xbomList, List<CBOM> xDeletedList);

        ViewModel ConvertInvAdjustItemToViewModel(Solvorio.Inventory.CInvAdjustItem xInvAdjustItem);

        Task<CInvAdjust> ConvertViewModelToInvAdjust(Solvorio.Inventory.CInvAdjust xInvAdjust, Solvorio.Common.ViewModel xModel);

        Common.ViewModel ConvertInvAdjustToViewModel(Solvorio.Inventory.CInvAdjust xInvAdjust, bool xLoadItems = false);





    }
}
