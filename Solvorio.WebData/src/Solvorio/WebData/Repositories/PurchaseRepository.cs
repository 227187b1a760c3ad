/*
 * Reads, builds, deletes and merges nodes of the purchase goods tree through
 * CPurchaseMgr.GoodFactory, and serves purchase document data: a filter panel for document lists
 * and documents with an unpaid remainder. DeleteGood and MergeGood load their nodes through
 * GetGood before acting on them. Lookup-key resolution asks the kernel, good and person
 * repositories in turn and uses the first non-empty answer. Blocking factory work is wrapped in
 * CalrenorOther.RunAsync so each method can be awaited.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Contract;
using Solvorio.Distrib;
using Solvorio.Good;
using Solvorio.Human;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.SibGood;
using Solvorio.Tree;
using Solvorio.Treasury;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public partial class PurchaseRepository : IPurchaseRepository
    {
        /// <summary>
        /// Injected once by the constructor; the kernel, good and person repositories are consulted
        /// by GetRelatedKeyToFactory.
        /// </summary>
        private readonly IKernelRepository _kernelRepository;
        private readonly ITreasuryRepository _treasuryRepository;
        private readonly IGoodRepository _goodRepository;
        private readonly IPersonRepository _personRepository;

        public PurchaseRepository(IKernelRepository kernelRepository,
                                    ITreasuryRepository treasuryRepository,
                                    IGoodRepository goodRepository,
                                    IPersonRepository personRepository)
        {
            _kernelRepository = kernelRepository;
            _treasuryRepository = treasuryRepository;
            _goodRepository = goodRepository;
            _personRepository = personRepository;
        }

        /// <summary>
        /// Starts from an empty condition and merges in a Code filter only when xCode is nonzero,
        /// plus the active-record condition unless xShowIdle is true; xCode=5 with defaults gives
        /// both filters. If the factory returns null the ?. chain yields null rather than an empty
        /// list.
        /// </summary>
        public async Task<IList<IGoodNode>> GetGoods(bool xShowIdle = false, int xCode = 0)
        {
            var cnd = "";
            if (xCode != 0)
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("{0}.Code", $"{xCode}"), true);

            if (!xShowIdle)
                cnd = Condition.Merge(cnd,Condition.GetActiveCondition(), true);

            return (await CPurchaseMgr.GoodFactory.GetTreeListAsync(cnd, false))
                ?.OrderBy(a => a.Code)
                .Cast<IGoodNode>().ToList();
        }

        /// <summary>
        /// Resolves a node in one of three ways: a nonzero xBizRefID wins and loads the first node
        /// visible to the current user whose BizRef.ID matches, or GetXNode(0) when none matches.
        /// Otherwise xId 0 returns a fresh unsaved node or leaf under xParentID, and any other xId
        /// loads the existing node. A fresh node is built whenever xId is 0, even if the BizRef
        /// lookup then replaces it.
        /// </summary>
        public Task<IGoodNode> GetGood(int xId = 0, bool xIsLeaf = false, int xParentID = 0, int xBizRefID = 0) => CalrenorOther.RunAsync(() =>
        {
            // A parent is looked up only for positive IDs; otherwise the new node is created with
            // a null parent.
            var aNode = xParentID > 0 ? CPurchaseMgr.GoodFactory.GetXNode(xParentID) : null;
            IGoodNode replNode =
                xId == 0 //در حالت ذخیره ناشناس بودن خالی بودن شماره کالا معیار است
                    ? !xIsLeaf
                        ? CPurchaseMgr.GoodFactory.NewNode(aNode)
                        : CPurchaseMgr.GoodFactory.NewLeaf(aNode)
                    : null;

            //برای بازسازی رکورد قبلی از بانک  با ما همان شماره کالای قبلی مورد نیاز است
            if (xBizRefID != 0)
                replNode = (IGoodNode)CPurchaseMgr.GoodFactory.GetXNode(
                    CPurchaseMgr.GoodFactory.GetTreeListForUser(AccessMgr.Instance().CurrentUser,
                        Condition.MakeNumeric("{0}.BizRef.ID", xBizRefID)).FirstOrDefault()?.ID ?? 0);
            else if (xId == 0 ) // حالت ذخیره ناشناس است
            {
                if (xIsLeaf)
                {
                    // A new leaf needs a business record: a missing one is created under the
                    // parent, and an already-saved one is reloaded by its ID.
                    if (replNode.BizRef == null)
                        replNode.BizRef = CPurchaseMgr.GoodFactory.NewBiz(aNode);
                    else if (!replNode.BizRef.IsNew)
                        replNode.BizRef = CPurchaseMgr.GoodFactory.GetXGood(replNode.BizRef.ID);
                }
            }
            else //حالت ذخیره ناشناس نیست یعنی ویرایش است
                replNode = (IGoodNode)CPurchaseMgr.GoodFactory.GetXNode(xId);
            return replNode;
        });

        /// <summary>
        /// Idle nodes are always excluded by merging IsIdle=0 into whatever condition the caller
        /// passes.
        /// </summary>
        public async Task<IList<IGoodNode>> GetGoodNodes(string cnd = "")
        {
            cnd = Condition.Merge(cnd, "{0}.IsIdle=0");
            return (await CPurchaseMgr.GoodFactory.GetNodeListAsync(cnd)).Cast<IGoodNode>().ToList();
        }

        /// <summary>
        /// Returns false when GetGood finds nothing and throws when the factory forbids deletion,
        /// so the permission check runs only for goods that exist.
        /// </summary>
        public async Task<bool> DeleteGood(int xID, bool xIsLeaf)
        {
            var good = await GetGood(xID);
            if (good == null) return false;
            var relatedFactory = CPurchaseMgr.GoodFactory;
            if (!relatedFactory.AllowDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");

            await CalrenorOther.RunAsync(() =>
            {
                // The branch follows the loaded node's own IsLeaf: leaves are removed together
                // with their business record through the CTree helper, and other nodes delete
                // themselves.
                if (good?.IsLeaf ?? false)
                    CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, good, false);
                else
                    good?.Delete();
            });

            return true;
        }

        /// <summary>
        /// Both nodes are loaded before validation. The source is merged into the destination, and
        /// the destination node is returned.
        /// </summary>
        public async Task<IGoodNode> MergeGood(int xSourceGoodID, int xDestinationGoodID)
        {
            var srcNode = await GetGood(xSourceGoodID, true);
            var dstNode = await GetGood(xDestinationGoodID, true);
            try
            {
                if (srcNode == null)
                    throw new Exception(" کالاي مبدا نامشخص است");
                if (dstNode == null)
                    throw new Exception(" کالاي مقصد نامشخص است");
                if (xSourceGoodID == xDestinationGoodID)
                    throw new Exception("کالاي مبدا و مقصد يکسان است");

                CPurchaseMgr.GoodFactory.Merge(srcNode, dstNode,null);
            }
            catch (Exception ex)
            {
                // Any failure, including the three validation errors, surfaces as a new plain
                // Exception that keeps only the original message.
                throw new Exception(ex.Message);
            }

            return dstNode;
        }

        #region گزارشات
        /// <summary>
        /// Adds a side view for the given document type to a new collection, resets it and builds
        /// its controls before applying any supplied filter values. The filter panel itself is
        /// returned, not the enclosing collection.
        /// </summary>
        public IFormFieldContainer GetPurchaseDocsList(Type PurchaseDocType, ViewModel xFiltersValue = null)
        {
            IFormFieldContainer fullModel = new FormFieldCollection();
            var filterPanel = fullModel.AddPurchaseDocSideView(PurchaseDocType).Reset();
            filterPanel.BuildControls();

            if (xFiltersValue != null)
            {
                filterPanel.SetValues(xFiltersValue);
            }
            return filterPanel;
        }
        #endregion

        #region توابع عمومی
        /// <summary>
        /// Returns an empty string when there is no lookup or no factory. The repositories are
        /// tried in a fixed order, so kernel keys take precedence over good keys, and good keys
        /// over person keys.
        /// </summary>
        public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
        {
            if (xLookupInfo?.Factory == null)
                return "";
            var condition = "";

            condition = _kernelRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!CalrenorOther.Empty(condition))
                return condition;

            condition = _goodRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!CalrenorOther.Empty(condition))
                return condition;

            condition = _personRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!CalrenorOther.Empty(condition))
                return condition;

            // Reached only when all three repositories gave an empty condition, so the person
            // repository's result is passed through.
            return condition;
        }

        /// <summary>
        /// A nonzero xSubjDocID bypasses every other filter and returns a one-item list for that
        /// document. Otherwise the condition requires DocStatus above 1 and applies the date and
        /// document-number ranges. It also applies either the explicit xDocKind bitmask or, when
        /// xDocKind is 0, the document kinds allowed by AccessMgr.
        /// </summary>
        public Task<IList<ViewModel>> GetPriceRemained(int xSubjDocID,
                                                        string xFromDate = "",
                                                        string xToDate = "",
                                                        int[] xSubsbs = null,
                                                        IUser xCurrentUser = null,
                                                        string xFromDocNo = "",
                                                        string xToDocNo = "",
                                                        int xDocKind = 0,
                                                        string xSubjectClass = "",
                                                        bool xIsPaySbjItem = false)
            => CalrenorOther.RunAsync<IList<ViewModel>>(() =>
                {
                    var cnd = "";
                    if (xSubjDocID == 0) //یعنی فاکتور جدید
                        cnd = Condition.Merge("{0}.GenericDoc.DocStatus > 1"
                                                ,Condition.Make("{0}.GenericDoc.DocDate", xFromDate, xToDate)
                                                ,Condition.MakeNumeric("{0}.GenericDoc.DocNo", xFromDocNo, xToDocNo)
                                                , xDocKind > 0
                                                    ? Condition.MakeBitMask<EDocKind>("{0}.GenericDoc.DocKind", xDocKind)
                                                    : AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind")

                                              );
                    else
                    {
                        cnd = Condition.MakeNumeric("{0}.ID", xSubjDocID);
                        // Loads the document by ID and converts it with PurchaseDocToViewModel
                        // rather than the brief converter used for the lists.
                        var Doc = CPersistable.GetX<CAbstractPurchaseDoc>(cnd);
                        return new List<ViewModel>() { PurchaseDocToViewModel(Doc) };
                    }

                    // The document class is chosen by substring match on xSubjectClass, checking
                    // order, then invoice, then reject invoice. The subsidiary IDs in xSubsbs
                    // become an IN condition on SubSb.
                    if (xSubjectClass.Contains("PurchaseOrder"))
                    {
                        var result = CPurchaseMgr.Instance().GetPriceRemained<CPurchaseOrder>(cnd,
                                                                                              Condition.MakeInNumeric("{0}.SubSb", xSubsbs),
                                                                                              false)
                                                             .Select(x => PurchaseDocBriefToViewModel(x)).ToList();

                        // Remained is read through dynamic, so only view models with a positive
                        // remainder are kept; a fully settled document with Remained 0 is dropped.
                        result = result != null ? result.Cast<dynamic>().Where(x => x.Remained > 0).Cast<ViewModel>().ToList() : null;
                        return result;

                    }
                    else if (xSubjectClass.Contains("PurchaseInvoice"))
                    {
                        var result = CPurchaseMgr.Instance().GetPriceRemained<CPurchaseInvoice>(cnd,
                                                                                                Condition.MakeInNumeric("{0}.SubSb", xSubsbs),
                                                                                                false)
                                                             .Select(x => PurchaseDocBriefToViewModel(x)).ToList();
                        result = result != null ? result.Cast<dynamic>().Where(x => x.Remained > 0).Cast<ViewModel>().ToList() : null;
                        return result;
                    }
                    else if (xSubjectClass.Contains("PurchaseRejectInvoice"))
                    {
                        // Only this branch forwards xIsPaySbjItem; the order and invoice branches
                        // always pass false.
                        var result = CPurchaseMgr.Instance().GetPriceRemained<CPurchaseRejectInvoice>(cnd,
                                                                                             Condition.MakeInNumeric("{0}.SubSb", xSubsbs),
                                                                                             xIsPaySbjItem)
                                                        .Select(x => PurchaseDocBriefToViewModel(x)).ToList();

                        // The same positive-remainder filter is applied here. An xSubjectClass
                        // that matches none of the three names makes the method return null
                        // instead of a list.
                        result=result!=null?result.Cast<dynamic>().Where(x => x.Remained > 0).Cast<ViewModel>().ToList():null;
                        return result;
                    }
                    else return null;
                });
        #endregion
    }

}
