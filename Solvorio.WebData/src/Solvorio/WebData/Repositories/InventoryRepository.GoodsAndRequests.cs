/*
 * Implements the goods, batches and inventory-request part of the inventory repository, mostly by
 * delegating to CInventoryMgr, its GoodFactory, CPersistable and DBSession. Goods are handled as
 * tree nodes: GetGood either builds a new node or leaf or loads an existing one, and MergeGood and
 * DeleteGood reuse it for their lookups. The request methods refuse to create, load or delete
 * while the current stock is being adjusted. SaveInvRequest saves a request and optionally changes
 * its status inside one DBSession, committing once at the end, with ChangeStatusInvRequest doing
 * the status step on that session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Tree;

namespace Solvorio.WebData.Repositories
{
    public partial class InventoryRepository : IInventoryRepository
    {
        /// <summary>
        /// Returns goods as a list sorted by CodeName; a stock id of zero or less means no stock. A
        /// batch tree request returns the manager's batch tree directly, without the filter or the
        /// sorting.
        /// </summary>
        public async Task<IList<IGoodNode>?> GetGoods(bool xShowIdle = false, int xStockID = 0, bool xIsBatchTree = false, int xCode = 0)
        {
            var oStock = xStockID <= 0
                ? null : await CPersistable.GetAsync<CStock>(xStockID);

            var cnd = "";
            // By default only active goods are listed; xShowIdle drops that filter.
            cnd = xShowIdle ? "" : Condition.GetActiveCondition("{0}");

            // A nonzero code replaces the active-only condition rather than adding to it, so code
            // 105 lists good 105 whether or not it is active.
            if (xCode != default)
                cnd = Condition.MakeNumeric("{0}.Code", $"{xCode}");

            if (xIsBatchTree)
                return CInventoryMgr.Instance().GetBatchGoodTree(oStock);

            // The text condition is used only in this no-stock branch. With a stock, GetGoodTree
            // receives xShowIdle itself and the code is filtered in memory below.
            if (oStock is default(CStock))
            {
                return (await CInventoryMgr.GoodFactory.GetTreeListForUserAsync(null, cnd))?.Cast<IGoodNode>()
                    ?.OrderBy(a => a.CodeName)?.ToList();
            }

            var result = CInventoryMgr.Instance().GetGoodTree(oStock, xShowIdle);
            if (xCode != default)
                result = result?.Where(w => w.Code == xCode)?.ToList();
            return result?.OrderBy(a => a.CodeName)?.ToList();
        }
        /// <summary>
        /// Returns null when neither a barcode nor a positive good id is given.
        /// </summary>
        public async Task<IList<CBatch>> GetGoodBatchs(int xGoodID = 0, string Barcode = "", string Type = "")
        {
            IList<CBatch> oRslt = default;

            if (!CalrenorOther.Empty(Barcode))
            {
                //  نمایش فهرست دسته های یک کالا به کمک شماره دسته
                var cnd = Condition.MergeOr(Condition.MakeNumeric("{0}.Good.ID", xGoodID),
                    Condition.Make("{0}.Barcode", Barcode));

                oRslt = await CPersistable.GetListAsync<CBatch>(cnd);
            }
            else if (xGoodID > 0)
            {
                var good = await CPersistable.GetAsync<CGood>(xGoodID);
                // نمایش فهرست دسته های یک کالا به کمک تعداد مانده دسته در انبار
                oRslt = CBatch.GetList(good)?.Cast<CBatch>()?.ToList();
            }
            return oRslt;
        }
        public async Task<CBatch> SaveGoodBatch(CBatch xBatch)
        {
            xBatch?.Validate();
            xBatch?.Save();
            return xBatch;
        }
        /// <summary>
        /// Returns false when no batch has that id. A saved batch is refused if any document item
        /// past the ExistWaiting quantity status still uses the same good and batch.
        /// </summary>
        public async Task<bool> DeleteGoodBatch(int xID)
        {
            var oBatch = await CPersistable.GetXAsync<CBatch>(xID);
            if (oBatch is default(CBatch)) return false;

            if (oBatch.IsNew is false)
            {
                var dbs = new DBSession(false);
                string hql = "select i.ID from CInvDocItem i";
                hql += " where i.InvDoc.QtyStatus > " + ((int)EQtyStatus.ExistWaiting).ToString();
                hql += " and i.Good.ID = " + oBatch.Good.ID.ToString();
                hql += " and i.Batch.ID = " + oBatch.ID.ToString();
                // Only the number of matching rows matters; the session is closed before the throw
                // so it is not left open.
                var oRslt = (await dbs.GetListAsync(hql))?.Count ?? 0;
                await dbs.CloseAsync();
                if (oRslt != 0) throw new Exception("سطر انتخاب شده قابل حذف شدن نيست");
            }
            await oBatch?.DeleteAsync();
            return true;
        }
        /// <summary>
        /// Wraps the synchronous GetNodeList call in an explicitly started task so callers can
        /// await it.
        /// </summary>
        public async Task<IList<IGoodNode>?> GetGoodNodes(string cnd = "")
        {
            var task = new Task<IList<IGoodNode>>(() =>
            {
                var nodeList = CInventoryMgr.GoodFactory.GetNodeList(cnd);
                return nodeList.Cast<IGoodNode>().ToList();
            });
            task.Start();
            return await task;
        }
        /// <summary>
        /// Returns each distinct non-null brand once; the ordering clause is carried inside the
        /// condition text.
        /// </summary>
        public Task<IList<string>> GetGoodBarnd()
        {
            return CPersistable.GetListAsync<string, IGood>(
                new QueryParam()
                {
                    Select = "distinct {0}.Brand",
                    Condition = "{0}.Brand is not null order by {0}.Brand",
                });
        }
        public Task<IList<string>> GetGoodMadeIn()
        {
            return CPersistable.GetListAsync<string, IGood>(
                new QueryParam()
                {
                    Select = "distinct {0}.MadeIn",
                    Condition = "{0}.MadeIn is not null order by {0}.MadeIn",
                });
        }
        /// <summary>
        /// With xId zero a new node is built, or a new leaf when xIsLeaf is set, under the parent
        /// given by xParentID, or with no parent when xParentID is zero. Any nonzero xId ignores
        /// the other arguments and loads that node.
        /// </summary>
        public async Task<IGoodNode> GetGood(int xId = 0, bool xIsLeaf = false, int xParentID = 0)
        {
            var parentNode = xParentID > 0 && xId == 0
                ? CInventoryMgr.GoodFactory.GetXNode(xParentID) : null;

            IGoodNode newGoodNode =
                xId != 0 ? default :
                    (xIsLeaf is false ?
                        CInventoryMgr.GoodFactory.NewNode(parentNode)
                        : CInventoryMgr.GoodFactory.NewLeaf(parentNode));

            // A new leaf must carry a good: a fresh one is created when none is attached, and an
            // already saved one is reloaded through GetXGood.
            if (xId == 0 && xIsLeaf)
            {
                if (newGoodNode?.BizRef is null)
                    newGoodNode.BizRef = (CGood)CInventoryMgr.GoodFactory.NewBiz(parentNode);
                else if (newGoodNode.BizRef.IsNew is false)
                    newGoodNode.BizRef = CInventoryMgr.GoodFactory.GetXGood(newGoodNode.BizRef.ID);
            }

            return xId == 0 ? newGoodNode
                : (IGoodNode)CInventoryMgr.GoodFactory.GetXNode(xId);
        }
        /// <summary>
        /// Both goods are loaded before any check, and the equality check comes last, so an unknown
        /// id is reported before a same-id error.
        /// </summary>
        public async Task<IGoodNode> MergeGood(int xSourceGoodID, int xDestinationGoodID)
        {
            //  ادغام نوع کالا
            var srcNode = await GetGood(xSourceGoodID, true);
            var dstNode = await GetGood(xDestinationGoodID, true);

            if (srcNode is null) throw new Exception(" کالاي مبدا نامشخص است");
            if (dstNode is null) throw new Exception(" کالاي مقصد نامشخص است");
            if (xSourceGoodID == xDestinationGoodID) throw new Exception("کالاي مبدا و مقصد يکسان است");

            CInventoryMgr.GoodFactory.Merge(srcNode, dstNode);

            return dstNode;
        }
        /// <summary>
        /// Checks run in this order: the node exists, the factory allows deletes, and a saved node
        /// passes the stock permission check. A leaf is deleted together with its good through the
        /// tree helper, while an inner node deletes itself.
        /// </summary>
        public async Task<bool> DeleteGood(int xID, bool xIsLeaf)
        {
            var oGood = await GetGood(xID);
            if (oGood is default(IGoodNode))
                return false;

            var oFactory = CInventoryMgr.GoodFactory;
            if (!oFactory.AllowDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");

            var node = (IInvGoodNode)oGood;
            if (node.IsNew is false && CStock.IsPermitted(node) is false)
                throw new Exception(Resource.CalrenorExtensionMethods
                    .Translate("دسترسي شما به انبارهاي {0} محدود شده است امکان حذف آيتم مورد نظر وجود ندارد", node.Name));

            if (oGood?.IsLeaf ?? false)
                CTree<ITreeNode, ITreeLeaf, ITreeBiz>
                    .DeleteLeafWithBizRef(oFactory, oGood);
            else oGood?.Delete();

            return true;
        }
        /// <summary>
        /// Builds the filter side-view fields for the given request type; filter values are applied
        /// only after the controls are built, and only when given.
        /// </summary>
        public IFormFieldContainer GetInvRequests(Type xInvReqType, ViewModel? xFiltersValue = null)
        {
            var fldBuilder = new FormFieldCollection()
                .AddInvReqSideView(xInvReqType)
                .Reset();
            fldBuilder.BuildControls();
            if (xFiltersValue is not null)
                fldBuilder.SetValues(xFiltersValue);

            return fldBuilder;
        }
        /// <summary>
        /// Builds an unsaved incoming request with one item per order suggestion for the current
        /// stock, each holding the good code as text and the suggested quantity.
        /// </summary>
        public async Task<CInvReqBase> GoodOrderReportItems(int xGoodNodeID)
        {
            var goodNode = await CPersistable.GetAsync<IGoodNode>(xGoodNodeID);

            var orderList = CInventoryMgr.Instance().GetGoodOrders(
                CInventoryMgr.Instance().CurrentStock, goodNode, null, true);
            var invReq = CInvReqBase.New(CInventoryMgr.InvDocTypeFactory.InvReqInType, null, false);

            foreach (var item in orderList)
            {
                var newItem = invReq.NewItem();
                newItem.GoodCodeText = item.GoodCode.ToString();
                newItem.InputQty = item.OrderQty;
                invReq.Items.Add(newItem);
            }
            return invReq;
        }
        /// <summary>
        /// Id zero creates a new incoming purchase request; any other id loads that saved document.
        /// </summary>
        public async Task<CInvReqBase> GetPurchaseRequest(int xID = 0)
        {
            if (CInventoryMgr.Instance().CurrentStock.InAdjust)
                throw new Exception(Resource.CalrenorExtensionMethods
                    .Translate("انبار جاري در حال انبارگرداني است"));

            return xID == 0 ? CInvReqBase.New(CInventoryMgr.InvDocTypeFactory.InvReqInType, null, true)
                 : (CInvReqBase)await CKernelMgr.Instance().LoadDocAsync(xID, true);
        }
        /// <summary>
        /// When the reference document is not found, the result of CalrenorOther.RunAsync is
        /// returned instead of xInvReq. Otherwise the reference document's goods are copied into
        /// xInvReq, and xInvReq is linked to it.
        /// </summary>
        public async Task<CInvReqBase> SetInvRequestRefDoc(CInvReqBase xInvReq, int xRefDocID = 0)
        {
            var refDoc = await CPersistable.GetXAsync<CInvReqBase>(xRefDocID);
            if (refDoc is default(CInvReqBase)) return await CalrenorOther.RunAsync<CInvReqBase>();
            CInventoryMgr.CopyGoodDoc(refDoc, xInvReq, true);
            xInvReq.RefDoc = refDoc.GenericDoc;
            return xInvReq;
        }
        /// <summary>
        /// Same as GetPurchaseRequest, but a new request uses the outgoing request type.
        /// </summary>
        public async Task<CInvReqBase> GetGoodRequest(int xID = 0)
        {
            if (CInventoryMgr.Instance().CurrentStock.InAdjust)
                throw new Exception(Resource.CalrenorExtensionMethods
                    .Translate("انبار جاري در حال انبارگرداني است"));

            return xID == 0 ? CInvReqBase.New(CInventoryMgr.InvDocTypeFactory.InvReqOutType, null, true)
                : (CInvReqBase)await CKernelMgr.Instance().LoadDocAsync(xID, true);

        }
        public async Task<bool> DeleteRequest(Type xRequestType, int xID)
        {
            if (CInventoryMgr.Instance().CurrentStock.InAdjust)
                throw new Exception("انبار جاري در حال انبارگرداني است");

            // The non-generic lookup loads by the runtime type given, so the result is awaited as
            // an object and cast afterwards.
            var invReq = await (Task<object>)CPersistable.GetAsync(xRequestType, xID);
            if (invReq is default(CInvReqBase))
                return false;

            await (invReq as CInvReqBase)?.DeleteAsync();
            return true;
        }
        public CInvReqBase ChangeStatusInvRequest(Type xRequestType, CInvReqBase xInvReqBase, NHibernate.ISession xDbs)
        {
            // Toggles between the two lowest states: Draft becomes Confirmed, and any other status
            // up to Confirmed becomes Draft. A status above Confirmed is kept, and the else branch
            // still calls UpToConfirm for it.
            var newStatus = xInvReqBase.DocStatus <= EDocStatus.Confirmed
                ? (xInvReqBase.DocStatus == EDocStatus.Draft ? EDocStatus.Confirmed
                   : EDocStatus.Draft) : xInvReqBase.DocStatus;

            // The change hook runs before the transition with both the old and the new status.
            xInvReqBase.OnChangeStatus(xDbs, xInvReqBase.DocStatus, newStatus);

            if (newStatus == EDocStatus.Draft)
                xInvReqBase.DownToDraft(xDbs);
            else xInvReqBase.UpToConfirm(xDbs);
            return xInvReqBase;
        }
        /// <summary>
        /// The save and the optional status change share one session and commit once. If either
        /// throws, the commit is skipped, and the finally block always closes the session.
        /// </summary>
        public async Task<CInvReqBase> SaveInvRequest(Type xRequestType, CInvReqBase xInvReqBase, bool xIsChangeStatus = false)
        {
            var dbs = new DBSession(false);
            try
            {
                xInvReqBase?.Save(dbs);
                if (xIsChangeStatus)
                    ChangeStatusInvRequest(xRequestType, xInvReqBase, dbs.Session);
                await dbs.CommitAsync();
                return xInvReqBase;
            }
            finally { await dbs.CloseAsync(); }
        }
    }
}
