/*
 * Computes inventory balances for goods and builds stock lists and reports for the inventory
 * manager. GetSupplyAsync and its HQL counterpart GetSupplyHQLBug filter inventory document items
 * by good, supply-affecting document kind, stock and date. They then sum receipts and issues into
 * a CGoodSupply, can add an opening balance from documents before the start date, and can replay
 * items in date order to stop at the first point where the balance turns negative. GetGoodOrders
 * and GetGoodsSupply compute per-good remainders for reorder checks. The remaining members build
 * combo lists and a receiver turnover report, and wrap ConvertToInvDoc in a session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tree;
using Solvorio.Good;
using NHibernate;
using NHibernate.Linq;
using Solvorio.Resource;
using Solvorio.AccessControl;
using Solvorio.Report;

using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;
using EInvQtyStatus = Solvorio.Inventory.EQtyStatus;
namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        /// <summary>
        /// ظرفيت های استفاده شده برای این قلم به هيچ وجه در تابع زير لحاظ نمی شوند
        /// تاریخ ها در اول و آخر به حساب میایند
        /// </summary>
        public async Task<CGoodSupply> GetSupplyAsync(IGood good, string xStartDate, string xEndDate, CStock xStock,
            bool xThrowNegSupply, ISession s, bool xPrc, bool xWithQtyDraft = false, bool xWithOldSupply = false,
            string xPackingCnd = "")
        {
            // A null good returns null before any session is opened or any query runs.
            if (good == null)
                return null;

            // A private DBSession is created only when the caller passes no session. Only that one
            // is closed in the finally block, so a caller's session stays open and under the
            // caller's control.
            DBSession dbs = s == null ? new DBSession(true, true) : null;
            ISession ss = s != null ? s : dbs.Session;
            try
            {
                // This is raw SQL over table and column names, not HQL over mapped classes. Every
                // query below appends its own select list and condition to this join.
                string from = @"From 
                             InvDocItem i 
                             inner join InvDoc d on i.InvDocID=d.id 
                             inner join GenericDoc g on d.id=g.id
                             inner join InvDocKind k on d.InvDocKindID=k.ID";
                // The base filter is built from: the caller's packing condition; the good; kinds
                // with EffectInSupply = 1; kinds with EffectInPricing = 1 when xPrc is set;
                // documents whose QtyStatus is not PackList, unless xWithQtyDraft asks for them;
                // and either the given stock or the set of permitted stock IDs.
                string baseCnd = Condition.Merge(xPackingCnd,
                    Condition.MakeNumeric("i.GoodID", good.ID),
                    Condition.MakeNumeric("k.EffectInSupply", 1),
                    xPrc ? Condition.MakeNumeric("k.EffectInPricing", 1) : "",
                    xWithQtyDraft ? "" : "d.QtyStatus !=" + ((int)EInvQtyStatus.PackList).ToString(),
                    xStock != null ? Condition.MakeNumeric("d.StockID", xStock.ID) :
                        Condition.MakeIn("d.StockID", await CStock.GetPermittedIDsAsync()));
                string cnd = " Where " + baseCnd;

                // Running opening-balance totals for quantity, amount and pack count. They stay
                // zero unless the opening-balance block below runs.
                decimal sinceDocsSum = 0, sinceDocsSumPrc = 0, sinceDocsPackSum = 0;
                // When packing is in use, a row adds its PackCount only if it has a PackingID
                // above zero. Otherwise the expression is the constant 0, so every pack sum in the
                // result is zero.
                string pcCaseCnd = CGoodMgr.Instance().UsePacking ?
                    string.Format(@"case when i.PackingID>0 then convert(decimal(28,3),i.PackCount) else 0 end") : "0";
                // The opening balance is computed only when it is requested and a start date is
                // given. An empty start date leaves it at zero.
                if (xWithOldSupply && !xStartDate.Empty())
                {
                    // The date bound is strict, so documents dated on the start date itself fall
                    // into the period sums and not into the opening balance. Single quotes are
                    // doubled before the date is embedded.
                    string condDateBefore = $" and g.DocDate < '{xStartDate.Replace("'", "''")}'";
                    // The first condition selects GoodIn documents and the second selects GoodOut
                    // documents. Below, the GoodIn totals (l1) are added and the GoodOut totals
                    // (l2) are subtracted.
                    string condOut = cnd + condDateBefore + " and d.InvDocType = " + ((int)EInvDocType.GoodIn).ToString();
                    string condIn = cnd + condDateBefore + " and d.InvDocType = " + ((int)EInvDocType.GoodOut).ToString();
                    // Each query returns one aggregate row with columns q (quantity), pc (pack
                    // count) and a (amount), read by index 0, 1 and 2.
                    string selectCndUpToDate = $@"select sum(convert(decimal(28,3),i.Qty)) q, sum({pcCaseCnd}) pc, sum(convert(decimal(18,2),i.Amount)) a {from} ";
                    IList l1 = DBSession.GetListSQL(ss, selectCndUpToDate + condOut);
                    IList l2 = DBSession.GetListSQL(ss, selectCndUpToDate + condIn);
                    if (l1.Count > 0 && l1[0] != null)
                    {
                        // Example: receipts of 100 and issues of 30 before the start date give
                        // sinceDocsSum = 100 − 30 = 70. Amount and pack totals follow the same
                        // add-then-subtract pattern.
                        sinceDocsSum += CalrenorOther.GetDecimalArrayValue((Array)l1[0], 0);
                        sinceDocsPackSum += CalrenorOther.GetDecimalArrayValue((Array)l1[0], 1);
                        sinceDocsSumPrc += CalrenorOther.GetDecimalArrayValue((Array)l1[0], 2);
                    }
                    if (l2.Count > 0 && l2[0] != null)
                    {
                        sinceDocsSum -= CalrenorOther.GetDecimalArrayValue((Array)l2[0], 0);
                        sinceDocsPackSum -= CalrenorOther.GetDecimalArrayValue((Array)l2[0], 1);
                        sinceDocsSumPrc -= CalrenorOther.GetDecimalArrayValue((Array)l2[0], 2);
                    }
                }

                // A negative opening quantity aborts only when xThrowNegSupply is set. If the
                // opening block did not run, sinceDocsSum is 0 and this cannot fire.
                if (CKernelMgr.IsGreater(0.0m, sinceDocsSum) && xThrowNegSupply)
                    throw new CException(CalrenorExtensionMethods.Translate("موجودي كالاي ") + good.Name + CalrenorExtensionMethods.Translate(" قبل از ") + xStartDate +
                        CalrenorExtensionMethods.Translate(" منفي شده است."));

                // From here on, cnd limits the period sums to documents within the start and end
                // dates. Either bound may be empty, which leaves that side open.
                if (!xStartDate.Empty())
                    cnd += " and g.DocDate >= '" + xStartDate.Replace("'", "''") + "'";
                if (!xEndDate.Empty())
                    cnd += " and g.DocDate <= '" + xEndDate.Replace("'", "''") + "'";

                decimal sumIn = 0, sumOut = 0, sumInPrc = 0, sumOutPrc = 0, sumInPack = 0, sumOutPack = 0;

                // With xThrowNegSupply set, items are read one by one so that the balance can be
                // checked after each row. Otherwise two aggregate queries are enough.
                if (xThrowNegSupply)
                {
                    // Rows are ordered by document date, then by the numeric InvDocType value.
                    // That second key decides whether a same-day receipt or issue is counted
                    // first, so it can change whether the check below throws.
                    string selectCnd = $@"select i.ID, d.InvDocType, 
                        convert(decimal(28,3),i.Qty) q, 
                        {pcCaseCnd} pc, 
                        convert(decimal(18,2), i.Amount) a 
                        {from} 
                        {cnd}
                        order by g.DocDate, d.InvDocType";
                    IList iList = DBSession.GetListSQL(ss, selectCnd);
                    foreach (Array item in iList)
                    {
                        // Row layout: index 0 item ID, 1 document type, 2 quantity, 3 pack count,
                        // 4 amount.
                        EInvDocType invDocType = (EInvDocType)CalrenorOther.GetIntArrayValue(item, 1);
                        sumIn += invDocType == EInvDocType.GoodIn ? CalrenorOther.GetDecimalArrayValue(item, 2) : 0;
                        sumOut += invDocType == EInvDocType.GoodOut ? CalrenorOther.GetDecimalArrayValue(item, 2) : 0;
                        // The check runs after every row: if cumulative issues exceed the opening
                        // balance plus cumulative receipts, supply has gone negative at this item.
                        // Example: opening 10, a receipt of 5, then an issue of 20 gives 20 > 15,
                        // so the method throws on the issue row.
                        if (CKernelMgr.IsGreater(sumOut, sinceDocsSum + sumIn))
                        {
                            // The offending item is loaded only to build the message, which names
                            // the document type, number, stock and date.
                            CInvDocItem invDocItem = await CPersistable.GetAsync<CInvDocItem>(ss, CalrenorOther.GetIntArrayValue(item, 0));
                            var message = CalrenorExtensionMethods.Translate("موجودي كالاي ") + good.Name + CalrenorExtensionMethods.Translate(" در ") +
                                CInvDoc.GetFarsiInvDocType1((int)invDocItem.InvDoc.InvDocType)
                                + CalrenorExtensionMethods.Translate(" شماره ") + invDocItem.InvDoc.DocNo + CalrenorExtensionMethods.Translate(" انبار ") +
                                invDocItem.InvDoc.StockName + CalrenorExtensionMethods.Translate(" مورخ ") + invDocItem.InvDoc.DocDate +
                                CalrenorExtensionMethods.Translate(" منفي شده است.");
                            throw new CException(message);

                        }
                        // Pack and amount totals are added after the negativity check, so a row
                        // that throws never reaches them.
                        sumInPack += invDocType == EInvDocType.GoodIn ? CalrenorOther.GetDecimalArrayValue(item, 3) : 0;
                        sumOutPack += invDocType == EInvDocType.GoodOut ? CalrenorOther.GetDecimalArrayValue(item, 3) : 0;

                        sumInPrc += invDocType == EInvDocType.GoodIn ? CalrenorOther.GetDecimalArrayValue(item, 4) : 0;
                        sumOutPrc += invDocType == EInvDocType.GoodOut ? CalrenorOther.GetDecimalArrayValue(item, 4) : 0;
                    }
                }
                else
                {
                    // In the aggregate path, the GoodIn total (l1) becomes sumIn and the GoodOut
                    // total (l2) becomes sumOut, each read from a single summed row.
                    string condIn = cnd + " and d.InvDocType = " + ((int)EInvDocType.GoodIn).ToString();
                    string condOut = cnd + " and d.InvDocType = " + ((int)EInvDocType.GoodOut).ToString();
                    string selectCnd = $@"select sum(convert(decimal(28,3),i.Qty)) q,sum({pcCaseCnd}) pc, sum(convert(decimal(18,2),i.Amount)) a {from} ";
                    IList l1 = DBSession.GetListSQL(ss, selectCnd + condIn);
                    IList l2 = DBSession.GetListSQL(ss, selectCnd + condOut);
                    // If a query returns no row, or a null row, that side stays at zero.
                    if (l1.Count > 0 && l1[0] != null)
                    {
                        sumIn = CalrenorOther.GetDecimalArrayValue((Array)l1[0], 0);
                        sumInPack = CalrenorOther.GetDecimalArrayValue((Array)l1[0], 1);
                        sumInPrc = CalrenorOther.GetDecimalArrayValue((Array)l1[0], 2);

                    }
                    if (l2.Count > 0 && l2[0] != null)
                    {
                        sumOut = CalrenorOther.GetDecimalArrayValue((Array)l2[0], 0);
                        sumOutPack = CalrenorOther.GetDecimalArrayValue((Array)l2[0], 1);
                        sumOutPrc = CalrenorOther.GetDecimalArrayValue((Array)l2[0], 2);
                    }
                }
                // Constructor order: opening, in and out quantities; then opening, in and out
                // amounts; then opening, in and out pack counts.
                return new CGoodSupply(sinceDocsSum, sumIn, sumOut, sinceDocsSumPrc, sumInPrc,
                    sumOutPrc, sinceDocsPackSum, sumInPack, sumOutPack);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closes only the session this method opened.
                if (dbs != null)
                    await dbs.CloseAsync();
            }
        }

        /// <summary>
        /// This is an HQL variant over mapped CInvDocItem paths and runs synchronously on a
        /// caller-supplied DBSession. It has no packing condition and reads quantities as
        /// decimal(18,2). Amounts are kept only when xPrc is set, and all three pack values are
        /// returned as zero.
        /// </summary>
        private CGoodSupply GetSupplyHQLBug(IGood good, string xStartDate, string xEndDate, CStock xStock,
            bool xThrowNegSupply, DBSession dbs, bool xPrc, bool xWithQtyDraft = false, bool xWithOldSupply = false)
        {
            // The good ID is concatenated directly, and the remaining filters are appended one by
            // one with " and ".
            string cnd = " where i.Good.ID = " + good.ID.ToString();
            cnd += " and i.InvDoc.InvDocKind.EffectInSupply = 1";
            if (xPrc)
                cnd += " and i.InvDoc.InvDocKind.EffectInPricing = 1";

            if (!xWithQtyDraft)
                cnd += " and i.InvDoc.QtyStatus != " + ((int)EInvQtyStatus.PackList).ToString();

            if (xStock != null)
                cnd += " and i.InvDoc.Stock.ID = " + xStock.ID.ToString();
            else
                cnd += " and i.InvDoc.Stock.ID In (" + CStock.GetPermittedIDs() + ")";

            decimal sinceDocsSum = 0, sinceDocsSumPrc = 0;
            // The opening balance is computed as in GetSupplyAsync: GoodIn totals before the start
            // date (l1) are added and GoodOut totals (l2) are subtracted, for quantity and amount
            // only.
            if (xWithOldSupply && !CalrenorOther.Empty(xStartDate))
            {
                string tmp = " and i.InvDoc.GenericDoc.DocDate < '" + xStartDate.Replace("'", "''") + "'";
                string condOut = cnd + tmp + " and i.InvDoc.InvDocType = " + ((int)EInvDocType.GoodIn).ToString();
                string condIn = cnd + tmp + " and i.InvDoc.InvDocType = " + ((int)EInvDocType.GoodOut).ToString();
                string selectCndUpToDate = "select sum(convert(decimal(18,2),i.Qty)), sum(convert(decimal(18,2),i.Amount)) from CInvDocItem i ";
                IList l1 = dbs.GetList(selectCndUpToDate + condOut);
                IList l2 = dbs.GetList(selectCndUpToDate + condIn);
                if (l1.Count > 0 && l1[0] != null)
                {
                    sinceDocsSum += CalrenorOther.GetDecimalArrayValue((Array)l1[0], 0);
                    sinceDocsSumPrc += CalrenorOther.GetDecimalArrayValue((Array)l1[0], 1);
                }
                if (l2.Count > 0 && l2[0] != null)
                {
                    sinceDocsSum -= CalrenorOther.GetDecimalArrayValue((Array)l2[0], 0);
                    sinceDocsSumPrc -= CalrenorOther.GetDecimalArrayValue((Array)l2[0], 1);
                }
            }

            // The opening balance counts as negative only below minus EpsilonDecimal, so tiny
            // rounding remainders do not throw.
            if ((sinceDocsSum < -CKernelMgr.EpsilonDecimal) & xThrowNegSupply)
                throw new CException(CalrenorExtensionMethods.Translate("موجودي كالاي ") + good.Name + CalrenorExtensionMethods.Translate(" قبل از ") + xStartDate +
                    CalrenorExtensionMethods.Translate(" منفي شده است."));

            if (!xStartDate.Empty())
                cnd = cnd + " and i.InvDoc.GenericDoc.DocDate >= '" + xStartDate.Replace("'", "''") + "'";
            if (!xEndDate.Empty())
                cnd = cnd + " and i.InvDoc.GenericDoc.DocDate <= '" + xEndDate.Replace("'", "''") + "'";

            decimal sumIn = 0, sumOut = 0, sumInPrc = 0, sumOutPrc = 0;
            if (xThrowNegSupply)
            {
                // Row layout here: index 0 item ID, 1 document type, 2 quantity, 3 amount.
                // Ordering by date and type gives the same replay order as in GetSupplyAsync.
                string selectCnd = "select i.ID, i.InvDoc.InvDocType, convert(decimal(18,2),i.Qty), convert(decimal(18,2),i.Amount) from CInvDocItem i " + cnd;
                selectCnd += " order by i.InvDoc.GenericDoc.DocDate, i.InvDoc.InvDocType";
                IList items = dbs.GetList(selectCnd);
                for (int i = 0; i < items.Count; i++)
                {
                    Array item = (Array)items[i];
                    EInvDocType invDocType = (EInvDocType)CalrenorOther.GetIntArrayValue(item, 1);
                    sumIn += invDocType == EInvDocType.GoodIn ? CalrenorOther.GetDecimalArrayValue(item, 2) : 0;
                    sumOut += invDocType == EInvDocType.GoodOut ? CalrenorOther.GetDecimalArrayValue(item, 2) : 0;
                    // This is the same cumulative test as the async version: the first item where
                    // issues exceed opening plus receipts is loaded and reported.
                    if (CKernelMgr.IsGreater(sumOut, sinceDocsSum + sumIn))
                    {
                        CInvDocItem invDocItem = CPersistable.Get<CInvDocItem>(dbs, CalrenorOther.GetIntArrayValue(item, 0));
                        throw new CException(CalrenorExtensionMethods.Translate("موجودي كالاي ") + good.Name + CalrenorExtensionMethods.Translate(" در ") +
                            CInvDoc.GetFarsiInvDocType1((int)invDocItem.InvDoc.InvDocType) + CalrenorExtensionMethods.Translate(" شماره ") + invDocItem.InvDoc.DocNo +
                            CalrenorExtensionMethods.Translate(" انبار ") + invDocItem.InvDoc.StockName + CalrenorExtensionMethods.Translate(" مورخ ") + invDocItem.InvDoc.DocDate +
                            CalrenorExtensionMethods.Translate(" منفي شده است."));
                    }
                    // Amounts are summed in the row loop only for pricing requests. The aggregate
                    // branch always reads them, but the return zeroes them when xPrc is false.
                    if (xPrc)
                    {
                        sumInPrc += invDocType == EInvDocType.GoodIn ? CalrenorOther.GetDecimalArrayValue(item, 3) : 0;
                        sumOutPrc += invDocType == EInvDocType.GoodOut ? CalrenorOther.GetDecimalArrayValue(item, 3) : 0;
                    }
                }
            }
            else
            {
                // Aggregate path: one summed row for GoodIn and one for GoodOut. A missing or null
                // row leaves that side at zero.
                string condIn = cnd + " and i.InvDoc.InvDocType = " + ((int)EInvDocType.GoodIn).ToString();
                string condOut = cnd + " and i.InvDoc.InvDocType = " + ((int)EInvDocType.GoodOut).ToString();
                string selectCnd = "select sum(convert(decimal(18,2),i.Qty)), sum(convert(decimal(18,2),i.Amount)) from CInvDocItem i ";
                IList l1 = dbs.GetList(selectCnd + condIn);
                IList l2 = dbs.GetList(selectCnd + condOut);
                if (l1.Count > 0 && l1[0] != null)
                {
                    sumIn = CalrenorOther.GetDecimalArrayValue((Array)l1[0], 0);
                    sumInPrc = CalrenorOther.GetDecimalArrayValue((Array)l1[0], 1);
                }
                if (l2.Count > 0 && l2[0] != null)
                {
                    sumOut = CalrenorOther.GetDecimalArrayValue((Array)l2[0], 0);
                    sumOutPrc = CalrenorOther.GetDecimalArrayValue((Array)l2[0], 1);
                }
            }
            // The last three arguments are the opening, in and out pack counts, which this variant
            // does not compute.
            return new CGoodSupply(sinceDocsSum, sumIn, sumOut, xPrc ? sinceDocsSumPrc : 0, xPrc ? sumInPrc : 0, xPrc ? sumOutPrc : 0, 0m, 0m, 0m);

        }
        /// <summary>
        /// Outcomes: a good without batches is valid only when no batch is given. A batch-tracked
        /// good is valid with any non-null batch, and the batch's contents are not checked here.
        /// </summary>
        public bool ValidBatch(IInvGood good, CBatch xBatch)
        {
            // When HasBatch is false, passing any batch makes the pair invalid.
            if (!good.HasBatch)
                return xBatch == null;
            if (xBatch == null)
                return false;
            return true;
        }
        /// <summary>
        /// Runs Validate on every batch in the good's Batches collection, in collection order.
        /// </summary>
        public void ValidateBatches(IInvGood good)
        {
            foreach (CBatch batch in good.Batches)
                batch.Validate();
        }
        //---------------------------
        // Gets incomplete good orders
        // (with quantity less than the order point) 
        public IList<CRptGoodOrderItem> GetGoodOrders(CStock stock, object xGoodOrNode, string xGoodIds = null,
            bool OnlyGoodHasOrderPoint = true)
        {
            // A stock is required because it limits both the good groups and the supply lookup.
            if (stock == null)
                throw new Exception(CalrenorExtensionMethods.Translate("انبار نامشخص است"));

            List<CRptGoodOrderItem> items = new List<CRptGoodOrderItem>();
            // The filter strings use "{0}" as a placeholder for the good alias. It is replaced
            // with "g" only when the HQL text is built.
            string selectCndBase = Condition.GetActiveCondition("{0}");
            List<object> selectCnd = new List<object>();
            // Null entries stand for filters that do not apply in this call. The list holds: a
            // positive order point when only goods with an order point are wanted; the explicit ID
            // list; a single good; a tree node; and, with no good or node given, the user's
            // allowed goods and the good groups linked to the stock.
            selectCnd.Add(OnlyGoodHasOrderPoint ? "{0}.OrderPoint > 0" : null);

            selectCnd.Add(Condition.MakeIn("{0}", xGoodIds));
            selectCnd.Add(xGoodOrNode is IGood ? "{0} = " + ((IGood)xGoodOrNode).ID.ToString() : null);
            selectCnd.Add((xGoodOrNode is IInvGoodNode) ? GoodFactory.GetTreeCondition(ETreePart.Node, "{0}", "{0} = " + ((IInvGoodNode)xGoodOrNode).ID.ToString(), true) : null);
            selectCnd.Add(xGoodOrNode == null ? GoodFactory.GetUserCondition("{0}", null) : null);
            // The subquery keeps goods under node groups registered for this stock, so with no
            // good or node the report covers only that stock's groups.
            selectCnd.Add(xGoodOrNode == null ? GoodFactory.GetTreeCondition(ETreePart.Node, "{0}",
                "{0} in " + "(select sg.ID from CStock s join s.GoodGroups sg where s=" + stock.ID.ToString() + ")", true) : null);

            // The same merged filter drives both the good list and GetGoodSupplyList, so both
            // sides cover the same set of goods.
            string selectCndBase2 = Condition.Merge(selectCndBase, selectCnd.ToArray());

            string sqlText = "Select g From " + GoodFactory.BizType.ToString() +
                " g where " + string.Format(selectCndBase2, "g") + " order by ltrim(g.Code)";
            IList goods = DBSession.GetList(null, sqlText);

            //موجودی
            Dictionary<int, double> goodSupply = GetGoodSupplyList(selectCndBase2, null, null, stock).ToDictionary(i => i.GoodID, i => i.Remain);

            foreach (IInvGood good in goods)
            {
                double supply;
                // A good with no supply entry keeps supply = 0, so a good with no movements is
                // listed when its order point is zero or more.
                goodSupply.TryGetValue(good.ID, out supply);
                //Convert to double because of compare
                if (!CKernelMgr.IsGreater(supply, good.OrderPoint))
                {
                    CRptGoodOrderItem item = new CRptGoodOrderItem()
                    {
                        GoodCode = good.Code,
                        GoodName = good.Name,
                        GoodComments = good.Comments,
                        GoodTechnicalCode = good.TechnicalCode,
                        GoodBrand = good.Brand,
                        GoodLocationTitle = stock != null ? good.GetLocationTitle(stock.ID) : null,
                        Qty = Convert.ToDouble(supply),
                        OrderPoint = good.OrderPoint,
                        OrderQty = good.OrderQty,
                        UnitName = good.Unit.Name
                    };
                    // Goods are added in the order of the query, which sorts by trimmed code.
                    items.Add(item);
                }
            }
            return items;
        }
        //-------------------------------
        public IList<ViewModel> RptReceiversTurning(string cnd, string fromDate, string toDate, int stockID,
            bool HasRemain, bool brief)
        {
            // A positive stockID limits the report to that stock. Otherwise it covers every
            // permitted stock.
            if (stockID > 0)
                cnd = Condition.Merge(cnd, "invDc.Stock.ID = " + stockID.ToString(), true);
            else
                cnd = Condition.Merge(cnd, "invDc.Stock.ID In (" + CStock.GetPermittedIDs() + ")", true);

            // The brief form groups per receiver and good. The detailed form also groups per
            // document, adding date, number and item description.
            string select = "s.ID as SubSbID,s.Name as SubSbName,g.ID as GoodID ,g.Name as GoodName";
            select += brief ? "" : ",gd.DocDate as dDate,gd.DocNo as dNo,{0}.Dsc as Comment";
            string group = "s.ID,s.Name,g.ID,g.Name";
            group += brief ? "" : ",invDc.ID,gd.DocDate,gd.DocNo,{0}.Dsc";

            string receiverIDs = "";
            if (HasRemain)
                if (!brief)
                {
                    // For the detailed report with HasRemain, it first runs the brief report,
                    // which drops receivers whose net is zero. It then limits the detail to the
                    // receivers that remain. If no receiver remains, an empty list is returned.
                    foreach (ViewModel item in RptReceiversTurning(cnd, fromDate, toDate, stockID,
                        HasRemain, true))
                    {
                        // Example: receivers 5, 7 and 5 from the brief report build "5,7,", which
                        // is trimmed to "5,7" below.
                        string id = ((object)item["SubSbID"]).ToString();
                        // Duplicate IDs are skipped by checking for ",id," in the list built so
                        // far, with a leading comma added.
                        receiverIDs += ("," + receiverIDs).Contains("," + id + ",") ? "" : id + ",";
                    }
                    if (receiverIDs == "")
                        return new List<ViewModel>();
                    // Drops the trailing comma left by the loop.
                    receiverIDs = receiverIDs.Substring(0, receiverIDs.Length - 1);
                }

            QueryParam param = new QueryParam();
            // The doubled braces survive string.Format as a literal {0}, the item alias
            // placeholder. InQty sums rows of GoodOut documents and OutQty sums rows of GoodIn
            // documents. SumQty is GoodOut minus GoodIn, so a positive value means more went out
            // to the receiver than came back.
            param.Select = string.Format(
                @"{0}
                          ,sum(case  when invDc.InvDocType = {1} then {{0}}.InputQty else 0 end) as InQty
                          ,sum(case  when invDc.InvDocType = {2} then {{0}}.InputQty else 0 end) as OutQty
                          ,sum(case  when invDc.InvDocType = {3} then {{0}}.InputQty else 0 end)
                          -sum(case  when invDc.InvDocType = {4} then {{0}}.InputQty else 0 end) as SumQty", select,
                (int)EInvDocType.GoodOut, (int)EInvDocType.GoodIn, (int)EInvDocType.GoodOut, (int)EInvDocType.GoodIn);
            // The joins go from item to document, good, the document's receiver and its generic
            // document, which supplies date and number.
            param.Join =
                "join {0}.InvDoc invDc join {0}.Good g join {0}.InvDoc.Receiver s join {0}.InvDoc.GenericDoc gd";
            // Empty date bounds and an empty receiver list are passed to Condition.Merge as they
            // stand. GROUP BY and ORDER BY are appended after the merged condition. Detailed rows
            // are sorted by document date first, then by receiver and good names.
            param.Condition = Condition.Merge(cnd,
                    Condition.Make("gd.DocDate", fromDate, toDate),
                    receiverIDs == "" ? "" : Condition.MakeIn("s", receiverIDs)) +
                " GROUP BY " + group + " ORDER BY " + (brief ? "" : "gd.DocDate,") + " s.Name,g.Name";
            var items = CPersistable.GetList<ViewModel, CInvDocItem>(param);
            if (HasRemain && brief)
            {
                // The brief form with HasRemain keeps only receiver and good pairs whose net
                // SumQty is not exactly zero.
                items = items.Where(w => (double)w["SumQty"] != 0).ToList();
            }

            return items;
        }

        //--------------------------------------------------
        //صرفا فهرستی از نودهای یک درخت را باز می گرداند
        public List<TextValue> Get2ItemsGoodNodes(bool xHasNullItem, bool xObject)
        {
            // The node list is returned as text and value pairs for a combo box.
            List<TextValue> items = new List<TextValue>();
            if (xHasNullItem)
                items.Add(new TextValue("", xObject ? null : (object)0));
            // xObject selects whether each item's value is the node itself or its ID.
            foreach (IInvGoodNode node in ((ITreeFactory<IGoodNode, IGoodLeaf, IGood>)GoodFactory).GetNodeList(null, true))
                items.Add(new TextValue(node.Name, xObject ? node : (object)node.ID));
            return items;
        }
        //-------------------
        //گرفتن انبارهائی که این نود ثبت شده
        public IList<CStock> GetStocks(DBSession dbs, IInvGoodNode node)
        {
            // Selects the stocks whose collection of nodes contains the given node, ordered by
            // stock name. The node ID is concatenated into the HQL.
            return dbs.GetList<CStock>("select s from CStock s, " +
                $"{GoodFactory.NodeType ?.ToString()} g where s in elements(g.Stocks) and g.ID = " +
                node.ID.ToString() + " order by s.Name");
        }
        //---
        public IList<CStock> GetStocks(IInvGoodNode node)
        {
            // Opens a DBSession, runs the session overload and returns its result.
            return CalrenorOther.RunWithDBSession<IList<CStock>>(delegate (DBSession dbs)
                { return GetStocks(dbs, node); }, true);

        }

        //Stocks of group in combo
        public List<TextValue> Get2ItemsStocks(IInvGoodNode node, bool xHasNullItem, bool xObject)
        {
            // The list is built the same way as the node combo: an optional empty item with null
            // or 0, then one item per stock with the stock or its ID as value.
            IList<CStock> stocks = GetStocks(node);
            List<TextValue> items = new List<TextValue>();
            if (xHasNullItem)
                items.Add(new TextValue("", xObject ? null : (object)0));
            items.AddRange(stocks.Select(x => new TextValue(x.Name, xObject ? x : (object)x.ID)));
            return items;
        }
        public IDictionary<int, double> GetGoodsSupply(int xStockID, IEnumerable<int> xGoodIDs)
        {
            // An empty ID sequence builds no list and returns an empty dictionary without
            // querying.
            Dictionary<int, double> dic = new Dictionary<int, double>();
            string goodIds = "";
            foreach (int goodID in xGoodIDs)
                goodIds += (goodIds == "" ? "" : ",") + goodID.ToString();
            if (goodIds == "")
                return dic;
            string strSql = "select i.GoodID, sum(i.Qty) from InvDocItem i " + ", InvDoc d " + ", InvDocKind k";
            strSql += " where i.InvDocID = d.ID";
            strSql += " and d.InvDocKindID = k.ID";
            // A stockID of zero or less adds no stock filter, so the totals cover every stock.
            if (xStockID > 0)
                strSql += " and d.StockID = " + xStockID.ToString();
            // Only documents with a QtyStatus above PackList are counted, and only kinds with
            // EffectInSupply = 1.
            strSql += " and d.QtyStatus > " + ((int)EInvQtyStatus.PackList).ToString();
            strSql += " and k.EffectInSupply = 1";
            strSql += " and i.GoodID in (" + goodIds + ")";
            string strSqlIn = strSql + " and d.InvDocType = " + ((int)EInvDocType.GoodIn).ToString();
            strSqlIn += " group by i.GoodID";
            string strSqlOut = strSql + " and d.InvDocType = " + ((int)EInvDocType.GoodOut).ToString();
            strSqlOut += " group by i.GoodID";
            // Each query returns one row per good ID with its summed quantity, one for receipts
            // and one for issues.
            ArrayList rowInValues = DBOpr.ExecuteQuery(strSqlIn, false);
            ArrayList rowOutValues = DBOpr.ExecuteQuery(strSqlOut, false);
            // For each requested good, the matching receipt row is added and the matching issue
            // row is subtracted. Example: in 40 and out 15 give 25, and a good with no rows gets
            // 0.
            foreach (int goodID in xGoodIDs)
            {
                double remQty = 0;
                foreach (object[] rowValues in rowInValues)
                {
                    int inGoodId = CalrenorOther.GetIntArrayValue(rowValues, 0);
                    if (inGoodId != goodID)
                        continue;
                    double qty = CalrenorOther.GetDoubleArrayValue(rowValues, 1);
                    remQty += qty;
                    // Grouping by GoodID yields at most one row per good, so the search stops at
                    // the first match.
                    break;
                }
                foreach (object[] rowValues in rowOutValues)
                {
                    int outGoodId = CalrenorOther.GetIntArrayValue(rowValues, 0);
                    if (outGoodId != goodID)
                        continue;
                    double qty = CalrenorOther.GetDoubleArrayValue(rowValues, 1);
                    remQty -= qty;
                    break;
                }
                // A good ID listed twice in the input keeps its first entry.
                if (dic.ContainsKey(goodID))
                    continue;
                dic.Add(goodID, remQty);
            }
            return dic;
        }
        //-------------------------
        public IList<CInvDoc> ConvertToInvDoc(CGoodDocRefInfo goodDocInfo, string startDate, string endDate,
        string extCnd, IList<int> goodIDs, CInvDocKind sourceInvDocKind, CStock sourceStock, EInvDocType destInvDocType,
        CInvDocKind destInvDocKind, CStock destStock, bool withPrc, bool perDoc, bool convertBomToGoods, bool useGoodUnit = false,
        bool setParentAsRefDoc = false)
        {
            // Runs the DBSession overload inside a session from DoWithDBSession and returns its
            // documents.
            return CalrenorOther.DoWithDBSession(delegate (DBSession dbs)
            { return ConvertToInvDoc(dbs, goodDocInfo, startDate, endDate, extCnd, goodIDs, sourceInvDocKind, sourceStock, destInvDocType,
            destInvDocKind, destStock, withPrc, perDoc, convertBomToGoods, useGoodUnit, setParentAsRefDoc); });
        }
        //-------------------------
        public IList<CInvDoc> ConvertToInvDoc(DBSession dbs, CGoodDocRefInfo goodDocInfo, string startDate, string endDate,
            string extCnd, IList<int> goodIDs, CInvDocKind sourceInvDocKind, CStock sourceStock, EInvDocType destInvDocType,
            CInvDocKind destInvDocKind, CStock destStock, bool withPrc, bool perDoc, bool convertBomToGoods, bool useGoodUnit = false,
            bool setParentAsRefDoc = false)
        {
            // Passes the underlying NHibernate session, or null when no DBSession is given, to the
            // ISession overload with every other argument unchanged.
            return ConvertToInvDoc(dbs != null ? dbs.Session : null, goodDocInfo, startDate, endDate,
                 extCnd, goodIDs, sourceInvDocKind, sourceStock, destInvDocType,
                destInvDocKind, destStock, withPrc, perDoc, convertBomToGoods, useGoodUnit, setParentAsRefDoc);
        }
    }

}
