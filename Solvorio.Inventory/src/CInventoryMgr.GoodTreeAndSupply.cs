/*
 * Builds the inventory good tree and computes batch turnover, batch quantities on hand and good
 * supply for the inventory manager. The tree methods start from the cached query result
 * "InvGoodTree". They narrow it to the stocks passed in, or for non-admins who pass none, to their
 * permitted stocks. They then drop inactive nodes and sort. The stock and batch overloads all end
 * up in the version that takes stock IDs. Batch turnover and batch supply lists call GetGoodTurn
 * with fixed grouping flags, GetBatchSupply subtracts two HQL quantity sums, and every GetSupply
 * overload goes through the ISession overload of GetSupplyAsync.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr:IMgr
    {

        #region Good Tree
        /// <summary>
        /// Returns null when the cached tree is null, so callers must check. Otherwise the final
        /// sort always builds a new list, though it holds the cached node objects themselves.
        /// </summary>
        public IList<IGoodNode> GetGoodTree(List<int> stockIds, bool withIdles = false)
        {
            #region استفاده از درخت کالا
            // The cast assumes the cached task result is an IList<IGoodNode>; a null result ends
            // the method with null.
            IList<IGoodNode> goodTree = (IList<IGoodNode>)HBFactory.Instance().GetQueryTaskResult("InvGoodTree");

            if (goodTree == null)
            {
                return null;
            }
            #endregion

            // isAdmin is null when there is no access manager instance or no current user, and the
            // check below treats that as not admin.
            bool? isAdmin = AccessMgr.Instance()?.CurrentUser?.IsAdminOf("Inventory");

            #region اضافه کردن انبارهایی که کاربر جاری دسترسی به آنها دارد.
            if (!(isAdmin ?? false))
            {
                // Only a missing or empty list is replaced with the permitted stocks; an explicit
                // list from the caller is used as given, and admins with no list get the whole
                // tree.
                if (stockIds == null || stockIds?.Count == 0)
                {
                    stockIds = CStock.GetPermittedList()?.Select(s => s.ID).ToList();
                }
            }
            #endregion

            #region محدودسازی درخت به انبار
            // BinarySearch below only works on an ascending list, so the IDs are sorted first,
            // e.g. [7, 3] becomes [3, 7].
            stockIds = stockIds?.OrderBy(i => i)?.ToList();
            if ((stockIds?.Count ?? 0) > 0)
            {
                // A node is kept when a stock on any of its parents, or on the node itself if it
                // is not a leaf, is in stockIds; a leaf's own Stocks are not read. Example: a leaf
                // whose group has stock 3 stays when stockIds is [3, 7]. Each parent is cast to
                // IInvGoodNode.
                goodTree = goodTree
                    ?.Where(n => n.Parents.Union(n.IsLeaf ? new ITreeNode[] { } : new ITreeNode[] { n }).SelectMany(p => ((IInvGoodNode)p).Stocks).Select(s => s.ID).Distinct().Any(i => stockIds.BinarySearch(i) >= 0))
                    ?.ToList();
            }
            #endregion

            #region نمایش کالای غیر فعال
            if (!withIdles) // کالاهای راکد نمایش داده شوند. مثلا برای نمایش مجموع موجودی بر حسب کالا همه کالا ها دیده می شوند حتی کالاهای راکد که صفر شده اند.
            {
                // The IsActive test is applied to every node, group or leaf, on its own.
                goodTree = goodTree?.Where(n => n.IsActive)?.ToList();
            }
            #endregion

            #region مرتب سازی براساس کد و نام
            // When codes are used and the default order does not end with name then trimmed code,
            // goods sort by code then name. When it does end that way, they sort by name then
            // code; without codes, by name only. Codes are compared as text, so "10" sorts before
            // "9".
            if (GoodFactory.UseCode &&
                (
                    (string.IsNullOrEmpty(GoodFactory.DefaultOrderBy("{0}")))
                    ||
                    (!GoodFactory.DefaultOrderBy("{0}")
                        .EndsWith("{0}.Name, ltrim({0}.Code)"))
                ))
            {
                goodTree = goodTree?.OrderBy(x => x.Code.ToString())?.ThenBy(x => x.Name)?.ToList();
            }
            else if (GoodFactory.UseCode)
            {
                goodTree = goodTree?.OrderBy(x => x.Name)?.ThenBy(x => x.Code.ToString())?.ToList();
            }
            else
            {
                goodTree = goodTree?.OrderBy(x => x.Name)?.ToList();
            }
            #endregion

            return goodTree;
        }

        /// <summary>
        /// A null stock list gives null IDs, which means no stock filter for admins and the
        /// permitted stocks for everyone else.
        /// </summary>
        public IList<IGoodNode> GetGoodTree(IList<CStock> stocks = null, bool withIdles = false)
        {
            return GetGoodTree(stocks?.Select(s => s.ID)?.ToList(), withIdles);
        }
        public IList<IGoodNode> GetGoodTree(CStock stock, bool withIdles = false)
        {
            // A null stock becomes an empty array, which counts as "no stocks" in the same way as
            // null.
            return GetGoodTree((IList<CStock>)(stock == null ? new CStock[] { } : new CStock[] { stock }), withIdles);
        }

        public IList<IGoodNode> GetBatchGoodTree(IList<CStock> stocks = null, bool withIdles = false)
        {
            #region انتخاب کالاهایی که سری ساخت دارند
            // Keeps nodes whose BizRef is a batch-tracked good, then adds back all their parents
            // so the tree stays connected, with Distinct dropping shared parents. Parents come
            // from n.Parents, so ancestors removed by the stock or idle filters can reappear. A
            // null tree makes the whole chain null.
            var goodTree = GetGoodTree(stocks, withIdles)
                ?.Where(n => (n.BizRef as IInvGood)?.HasBatch ?? false)
                .SelectMany(n => n.Parents.Cast<IGoodNode>().Union(new IGoodNode[] { n }))
                .Distinct()
                .ToList();
            #endregion
            return goodTree;
        }

        public IList<IGoodNode> GetBatchGoodTree(CStock stock, bool withIdles = false)
        {
            // A null stock becomes an empty array, the same as passing no stocks.
            return GetBatchGoodTree(stock == null ? new CStock[] { } : new CStock[] { stock }, withIdles);
        }

        #endregion

        #region Batch
        public IEnumerable<CGoodTurn> GetBatchTurn(
            string goodCnd,
            string startDate,
            string endDate,
            int invDocStatus = 0,
            CStock stock = null,
            string batchCnd = null)
        {

            // Adds the HasBatch condition so only batch-tracked goods are read.
            goodCnd = Condition.Merge(goodCnd, "{0}.HasBatch=1", true);

            // Produces one row per batch rather than per good, with grouping by sub-ledger, stock,
            // date and packing all off.
            var rslt = GetGoodTurn(
                goodCnd,
                startDate,
                endDate,
                goodSummary: false,
                oldRemain: false,
                groupByBatch: true,
                groupBySubSb: false,
                noZeroTurn: false,
                summaryNoZeroRemain: false,
                noEffectInSupply: true,
                priced: false,
                itemSubSbSensitive: false,
                invDocStatus: invDocStatus,
                stock: stock,
                subSbCnd: null,
                batchCnd: batchCnd,
                exCnd: null,
                groupByStock: false,
                groupByDate: false,
                groupByPacking: false);

            return rslt;
        }
        #endregion

        #region GetGoodIDsNotInStock
        /// <summary>
        /// Returns the IDs of goods referenced by Items that have no tree leaf placed in xStock;
        /// items with no good or ID 0 are skipped. Example: goods 5 and 9, where only 5 has a leaf
        /// in the stock, gives [9].
        /// </summary>
        public IList<int> GetGoodIDsNotInStock(IEnumerable<IGoodDocRefItem> Items, CStock xStock)
        {
            List<int> itemsGoodID = Items
                .Select(x => x.Good?.ID ?? 0).Where(x => x > 0)
                .Distinct().OrderBy(x => x).ToList();

            var tree = (IList<IGoodNode>)HBFactory.Instance().GetQueryTaskResult("InvGoodTree");

            // BinarySearch relies on the ascending order built above. If the cached tree is null,
            // this list is null, and the test below then returns every good ID.
            var itemsLeafInTree = tree?.Where(x =>
                    x.IsLeaf &&
                    itemsGoodID.BinarySearch(x.BizRef.ID) > -1).ToList();

            var xItemsGoodsIDstockNotInTree = itemsGoodID.Where(gid =>
                itemsLeafInTree?.OfType<IInvGoodNode>().Any(y => y.BizRef.ID == gid && y.InStock(xStock.ID)) != true).ToList();

            return xItemsGoodsIDstockNotInTree;
        }
        #endregion

        #region GetStocks
        public IList<CStock> GetStocks(IInvGood good, bool checkPermission = true)
        {
            // Opens a session through RunWithDBSession and passes it to the session overload.
            return RunWithDBSession(dbs => GetStocks(dbs, good, checkPermission));
        }

        public IList<CStock> GetStocks(DBSession dbs, IInvGood good, bool checkPermission = true)
        {
            var user = AccessMgr.Instance().CurrentUser;
            bool isAdmin = user?.IsAdminOf("INVENTORY") ?? false;
            // For a saved good, a node is kept only when a leaf for the good has a Path that
            // starts with the node's Path plus at least one more character. So the stocks come
            // from the good's ancestor nodes. A new good gets no condition, so stocks from all
            // nodes are returned.
            string xWhereRootGood = good.IsNew ? "" :
                $"exists (select lf.ID from {GoodFactory.LeafType} lf where lf.BizRef={good.ID} and lf.Path like ivn.Path+'_%')";

            // For non-admins, and only when asked, this keeps only stocks whose UserGroup is one
            // of the current user's roles.
            if (!isAdmin & checkPermission)
            {
                xWhereRootGood = Condition.Merge(xWhereRootGood, " s.UserGroup In (Select elements(u.Roles) From CAppUser u Where u.ID =" + AccessMgr.Instance().CurrentUser.ID + ")", true);
            }

            return CStock.GetList<CStock>(
                dbs,
                new QueryParam
                {
                    Select = "s",
                    From = GoodFactory.NodeType?.ToString() + " ivn join ivn.Stocks s",
                    Condition = xWhereRootGood,
                });
        }
        #endregion

        #region BatchSupply
        public double GetBatchSupply(DBSession xDbs, IInvGood good, CBatch xBatch, CStock xStock)
        {
            return GetBatchSupply(xDbs?.Session, good, xBatch, xStock);
        }

        public double GetBatchSupply(ISession s, IInvGood good, CBatch xBatch, CStock xStock)
        {
            // A session is opened here only when none is passed in, and the finally block closes
            // only that one; a caller's session is left open.
            DBSession ds = s == null ? new DBSession() : null;
            ISession xCalrenorSession = s ?? ds.Session;

            try
            {
                #region check input parameters
                // A batch-tracked good with no batch is rejected with a message that names the
                // good.
                if ((good != null) && good.HasBatch)
                    if (xBatch == null)
                        throw new CException("سري ساخت نامشخص است".Translate() + newline +
                                             "كالا : ".Translate() + good.CodeName);
                #endregion

                // Shared filter: this good and batch, document kinds that affect supply, and
                // quantity status not Rejected. Without a stock, the sum runs across all stocks.
                string xHql = " where i.Good.ID = " + good.ID;
                xHql += " and i.Batch.ID = " + xBatch.ID;
                xHql += " and i.InvDoc.InvDocKind.EffectInSupply = 1";
                xHql += " and i.InvDoc.QtyStatus != " + ((int)EQtyStatus.Rejected).ToString();
                if (xStock != null)
                    xHql += " and i.InvDoc.Stock.ID = " + xStock.ID;

                string xWhereIn = xHql + " and i.InvDoc.InvDocType = " + (int)EInvDocType.Input;
                string xWhereOout = xHql + " and i.InvDoc.InvDocType = " + (int)EInvDocType.Output;

                string xHQL = "select sum(i.Qty) from CInvDocItem i ";
                string xHQLIn = xHQL + xWhereIn;
                string xHQLOut = xHQL + xWhereOout;

                var xInCount = DBSession.GetList(xCalrenorSession, xHQLIn);
                var xOutCount = DBSession.GetList(xCalrenorSession, xHQLOut);

                // sum yields null when no rows match, so null counts as 0. Example: inputs of 10
                // and outputs of 4 give 6.
                double xBatchSupplyIn = xInCount.Count > 0 && xInCount[0] != null ? (double)xInCount[0] : 0;
                double xBatchSupplyOut = xOutCount.Count > 0 && xOutCount[0] != null ? (double)xOutCount[0] : 0;
                return xBatchSupplyIn - xBatchSupplyOut;
            }
            finally
            {
                ds?.Close();
            }
        }

        public IEnumerable<CGoodTurn> GetBatchSupplyList(
            string goodCnd,
            string startDate,
            string endDate,
            bool oldRemain = true,
            CStock stock = null,
            bool throwNegSupply = false,
            bool noZeroRemain = false,
            bool priced = false,
            string batchCnd = null)
        {
            // The value passed as invDocStatus is GetEnumOrValue's result with the Rejected bit
            // cleared.
            int xEqtyStatus = GetEnumOrValue<EQtyStatus>() & ~(int)EQtyStatus.Rejected;
            // Leaves out service goods and requires batch tracking.
            goodCnd = Condition.Merge(goodCnd, "IsNull({0}.IsService,0)=0", "{0}.HasBatch=1");

            IEnumerable<CGoodTurn> rslt;
            // Without the negative check, GetGoodTurn returns the batch summary directly. With it,
            // rows are fetched ungrouped and totalled per good and batch below, so each group can
            // be checked first.
            if (throwNegSupply == false)
            {
                rslt = GetGoodTurn(
                    goodCnd,
                    startDate, endDate,
                    goodSummary: true,
                    oldRemain: oldRemain, groupByBatch: true, groupBySubSb: false,
                    noZeroTurn: false, summaryNoZeroRemain: false, noEffectInSupply: true, priced: priced, false,
                    invDocStatus: xEqtyStatus, stock: stock, subSbCnd: null, batchCnd: batchCnd);
            }
            else
            {
                rslt = GetGoodTurn(goodCnd, startDate, endDate, false, oldRemain, true,
                    groupBySubSb: false, noZeroTurn: false, summaryNoZeroRemain: false, noEffectInSupply: false,
                    priced: priced, itemSubSbSensitive: false, invDocStatus: xEqtyStatus, stock: stock);
                // GroupBy and Select are lazy, so the exceptions below are raised when the ToList
                // at the end enumerates the result, still inside this method.
                rslt = rslt.GroupBy(i => new { i.GoodID, i.BatchID }).Select(e =>
                {
                    var k = e.Key;
                    var items = e.ToList();
                    var fi = items[0];
                    // A BatchID of 0 marks rows with no batch; the message quotes the first row's
                    // document.
                    if (k.BatchID == 0)
                    {
                        throw new CException("براي كالاي ".Translate() + fi.GoodName + " سري ساخت نامشخص است ".Translate()
                          + fi.DocTypeTitle + " شماره ".Translate() + fi.DocNo +
                          " انبار ".Translate() + fi.StockName + " مورخ ".Translate() + fi.DocDate);
                    }
                    if (throwNegSupply)
                    {
                        // Tolerates values down to minus CKernelMgr.Epsilon, so rounding noise
                        // does not count as a negative balance.
                        var xNegRemain = items.FirstOrDefault(i => i.Remain < -CKernelMgr.Epsilon);
                        if (xNegRemain != null)
                        {
                            throw new CException(
                                "موجودي كالاي ".Translate() + xNegRemain.GoodName + " براي سري ساخت ".Translate() + xNegRemain.BatchNo
                                + " در ".Translate() + xNegRemain.DocTypeTitle + " شماره ".Translate() + xNegRemain.DocNo
                                + " انبار ".Translate() + xNegRemain.StockName + " مورخ ".Translate() + xNegRemain.DocDate
                                + " منفي شده است.".Translate());
                        }
                    }
                    var qtyIn = items.Sum(i => i.QtyIn);
                    var qtyOut = items.Sum(i => i.QtyOut);
                    var amountIn = items.Sum(i => i.AmountIn);
                    var amountOut = items.Sum(i => i.AmountOut);
                    var digits = CKernelMgr.Instance().DecimalDigits;
                    // Remain is left unrounded, while RemainAmount is rounded to the kernel's
                    // DecimalDigits.
                    return new CGoodTurn
                    {
                        GoodID = k.GoodID,
                        BatchID = k.BatchID,
                        GoodCode = fi.GoodCode,
                        GoodName = fi.GoodName,
                        UnitName = fi.UnitName,
                        BatchNo = fi.BatchNo,
                        ExpireDate = fi.ExpireDate,
                        QtyIn = qtyIn,
                        QtyOut = qtyOut,
                        Remain = qtyIn - qtyOut,
                        AmountIn = amountIn,
                        AmountOut = amountOut,
                        RemainAmount = Math.Round(amountIn - amountOut, digits),
                    };
                });
            }

            if (noZeroRemain)
            {
                // This is an exact comparison, so a tiny floating-point remainder is kept.
                rslt = rslt.Where(i => i.Remain != 0);
            }

            // GoodCode + "" turns a null code into an empty string, which sorts first. Ties are
            // broken by good ID, batch number and batch ID.
            return rslt.OrderBy(i => i.GoodCode + "").ThenBy(i => i.GoodID).ThenBy(i => i.BatchNo).ThenBy(i => i.BatchID).ToList();
        }
        #endregion

        #region Supply
        public CGoodSupply GetSupply(
            IInvGood good,
            string xStartDate,
            string xEndDate,
            CStock xStock,
            bool xThrowNegSupply,
            bool xPrc,
            bool xWithQtyDraft = false,
            bool xWithOldSupply = false,
            string xPackingCnd = ""
            )
        {
            // RunSync waits on the async call. The cast (ISession)null picks the ISession overload
            // of GetSupplyAsync, which receives no session.
            return RunSync(() => GetSupplyAsync(good, xStartDate, xEndDate, xStock, xThrowNegSupply, (ISession)null, xPrc, xWithQtyDraft, xWithOldSupply, xPackingCnd));
        }

        public CGoodSupply GetSupply(
            IGood good,
            string xStartDate,
            string xEndDate,
            CStock xStock,
            bool xThrowNegSupply,
            DBSession dbs,
            bool xPrc,
            bool xWithQtyDraft = false,
            bool xWithOldSupply = false,
            string xPackingCnd = ""
            )
        {
            // A null dbs passes a null session.
            return RunSync(() => GetSupplyAsync(good, xStartDate, xEndDate, xStock, xThrowNegSupply, dbs?.Session, xPrc, xWithQtyDraft, xWithOldSupply, xPackingCnd));
        }

        public async Task<CGoodSupply> GetSupplyAsync(
            IGood good,
            string xStartDate,
            string xEndDate,
            CStock xStock,
            bool xThrowNegSupply,
            DBSession xDbs,
            bool xPrc,
            bool xWithQtyDraft = false,
            bool xWithOldSupply = false,
            string xPackingCnd = ""
            )
        {
            // Unwraps the DBSession and awaits the ISession overload.
            return await GetSupplyAsync(good, xStartDate, xEndDate, xStock, xThrowNegSupply, xDbs?.Session, xPrc, xWithQtyDraft, xWithOldSupply, xPackingCnd);
        }
        #endregion
    }
}
