/*
 * Serves inventory control reports, batch stock lookups and the undoing and batch-setting of
 * receipt prices. Each overload family (GetCtrlGoodTurn, GetGoodSupplyList) passes its arguments
 * down to the NHibernate ISession version, which calls GetGoodTurn and then filters the rows on
 * their remaining quantity. GetGoodReqs builds one HQL query with six correlated sums per good and
 * turns them into outstanding request and supply figures. UndoPricing checks dates and later
 * issues, then resets documents with raw SQL in one DBSession, deletes the pricing records and
 * commits once. GetCurrentStockBatchQtyList joins batch records with quantities from
 * GetCurrentStockBatchSupplyList by batch ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Person;
using Solvorio.Tree;
using Solvorio.Kernel;
using System.Threading.Tasks;
using NHibernate;
using System.Collections.Concurrent;
using Solvorio.Report;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        #region control good tournover

        /// <summary>
        /// Opens a session through CalrenorOther.RunWithDBISession and hands it to the ISession
        /// overload with the same arguments.
        /// </summary>
        public IEnumerable<CGoodTurn> GetCtrlGoodTurn(string xFromDate, string xToDate
            , int xInvDocStatus, CStock xStock
            , string xGoodCnd, bool xPrc, bool xShowBatch, bool groupByStock = false, string exCnd = null, bool groupByPacking = false, string packingCnd = "")
        {
            return CalrenorOther.RunWithDBISession(s =>
                GetCtrlGoodTurn(s, xFromDate, xToDate, xInvDocStatus, xStock, xGoodCnd, xPrc, xShowBatch, groupByStock, exCnd, groupByPacking, packingCnd), true);
        }

        public IEnumerable<CGoodTurn> GetCtrlGoodTurn(DBSession xDbs, string xFromDate, string xToDate
            , int xInvDocStatus, CStock xStock
            , string xGoodCnd, bool xPrc, bool xShowBatch, bool groupByStock = false, string exCnd = null, bool groupByPacking = false, string packingCnd = "")
        {
            // A null DBSession is passed on as a null ISession.
            return GetCtrlGoodTurn(xDbs?.Session, xFromDate, xToDate, xInvDocStatus, xStock, xGoodCnd, xPrc, xShowBatch, groupByStock, exCnd, groupByPacking, packingCnd);
        }

        public IEnumerable<CGoodTurn> GetCtrlGoodTurn(NHibernate.ISession s, string xFromDate, string xToDate
            , int xInvDocStatus, CStock xStock
            , string xGoodCnd, bool xPrc, bool xShowBatch, bool groupByStock = false, string exCnd = null, bool groupByPacking = false, string packingCnd = "" )
        {
            // Keeps only rows whose Remain is below -Epsilon, so goods that went negative are
            // reported while tiny negative rounding residues no larger than Epsilon are treated as
            // zero.
            return Instance().GetGoodTurn(s, xGoodCnd, xFromDate, xToDate, false, true, xShowBatch
                , false, false, false, false, xPrc, false, xInvDocStatus, xStock, null
                , null, exCnd, groupByStock, false, groupByPacking, packingCnd)
                .Where(i => i.Remain < -CKernelMgr.Epsilon).ToList();
        }
        #endregion

        #region control good req
        /// <summary>
        /// Returns, per good with activity in the period, outstanding incoming requests,
        /// outstanding outgoing requests and the supply up to xToDate. The query columns are
        /// item[1] ReqQtyIn, item[2] InvQtyIn, item[3] ReqQtyOut, item[4] InvQtyOut, item[5]
        /// InvQtyIn4Supply and item[6] InvQtyOut4Supply.
        /// </summary>
        public IList<CRptControlGoodReq> GetGoodReqs(string xFromDate, string xToDate
            , CStock xStock
            , string xGoodCnd)
        {
            var dbs = new DBSession(true, true);
            // Ties each subquery's item to the outer good g. The {0} placeholders are later filled
            // with "InvDoc" or "InvReq", so one condition text serves both request items and
            // document items.
            var cnd = "i.Good.ID=g.ID";
            // cnd2 limits rows to the report period. cnd3 has no lower bound, so its sums cover
            // everything up to xToDate, as a supply balance needs.
            var cnd2 = Condition.Make("i.{0}.GenericDoc.DocDate", xFromDate, xToDate);
            var cnd3 = Condition.Make("i.{0}.GenericDoc.DocDate", null, xToDate);
            if (xStock != null)
            {
                cnd = Condition.Merge(cnd, "i.{0}.Stock.ID = " + xStock.ID.ToString());
            }
            else
            {
                // The doubled braces in the interpolated string leave a literal {0} for the later
                // string.Format.
                cnd = Condition.Merge(cnd, $"i.{{0}}.Stock.ID In ({CStock.GetPermittedIDs()})");
            }
            // Document sums count only kinds with EffectInSupply = 1, split into incoming and
            // outgoing by InvDocType.
            var IdcnIn = "i.{0}.InvDocKind.EffectInSupply = 1 And i.{0}.InvDocType=" + Convert.ToString((int)EInvDocType.GoodIn);
            IdcnIn = string.Format(Condition.Merge(IdcnIn, cnd), "InvDoc");
            var IdcnOut = "i.{0}.InvDocKind.EffectInSupply = 1 And i.{0}.InvDocType=" + Convert.ToString((int)EInvDocType.GoodOut);
            IdcnOut = string.Format(Condition.Merge(IdcnOut, cnd), "InvDoc");
            // Request items are told apart by their class discriminator rather than by a type
            // column.
            var RdcnIn = "i.{0}.class=" + InvDocTypeFactory.InvReqInType.ToString();
            RdcnIn = string.Format(Condition.Merge(RdcnIn, cnd), "InvReq");
            var RdcnOut = "i.{0}.class=" + InvDocTypeFactory.InvReqOutType.ToString();
            RdcnOut = string.Format(Condition.Merge(RdcnOut, cnd), "InvReq");

            // Limits the result to goods with at least one request item or document item in the
            // period. The caller's good condition is formatted with the alias g.
            var cgcnd = "(g.ID In (Select i.Good.ID From CInvReqItem i Where " + string.Format(cnd2, "InvReq") + ") Or g.ID In (Select i.Good.ID From CInvDocItem i Where " + string.Format(cnd2, "InvDoc") + "))";
            if (!xGoodCnd.Empty())
            {
                cgcnd = Condition.Merge(cgcnd, string.Format(xGoodCnd, "g"));
            }
            cgcnd = " Where " + cgcnd;
            var hql = "Select g, (Select Sum(i.Qty) From CInvReqItem i Where " + Condition.Merge(RdcnIn, string.Format(cnd2, "InvReq")) +
            ") As ReqQtyIn"
                 + ", (Select Sum(i.Qty) From CInvDocItem i Where " + Condition.Merge(IdcnIn, string.Format(cnd2, "InvDoc")) +
            ") As InvQtyIn"
                 + ", (Select Sum(i.Qty) From CInvReqItem i Where " + Condition.Merge(RdcnOut, string.Format(cnd2, "InvReq")) +
            ") As ReqQtyOut"
                 + ", (Select Sum(i.Qty) From CInvDocItem i Where " + Condition.Merge(IdcnOut, string.Format(cnd2, "InvDoc")) +
            ") As InvQtyOut"
                 + ", (Select Sum(i.Qty) From CInvDocItem i Where " + Condition.Merge(IdcnIn, string.Format(cnd3, "InvDoc")) +
            ") As InvQtyIn4Supply"
                 + ", (Select Sum(i.Qty) From CInvDocItem i Where " + Condition.Merge(IdcnOut, string.Format(cnd3, "InvDoc")) +
            ") As InvQtyOut4Supply"
                 + "  From IGood g " + cgcnd + " Order By ltrim(g.Code)";
            var xl = dbs.GetList(hql);
            dbs.Close();
            List<CRptControlGoodReq> xList = new List<CRptControlGoodReq>();

            foreach (object[] item in xl)
            {
                var dif1 = Convert.ToDouble(item[1]) - Convert.ToDouble(item[2]);
                var dif2 = Convert.ToDouble(item[3]) - Convert.ToDouble(item[4]);
                var dif3 = Convert.ToDouble(item[5]) - Convert.ToDouble(item[6]);
                if (dif1 < 0)
                {
                    dif1 = 0;
                }
                if (dif2 < 0)
                {
                    dif2 = 0;
                }
                if (dif3 < 0)
                {
                    dif3 = 0;
                }
                xList.Add(new CRptControlGoodReq()
                {
                    Good = (IGood)item[0],
                    QtyIn = dif1,
                    QtyOut = dif2,
                    Supply = dif3
                });
            }
            return xList;
        }
        #endregion

        #region Adjusted state
        //آیا حداقل یک انبار وضعیت اجازه تغییر کالا ها را در پایان ماه مالی دارد
        public bool InAdjust
        {
            get
            {
                // Stops at the first stock in adjust state; with no stocks the result stays false.
                bool result = false;
                foreach (CStock xStock in CStock.GetList())
                {
                    if (xStock.InAdjust)
                    { result = true; break; }
                }
                return result;
            }
        }
        #endregion

        #region good batch
        /// <summary>
        /// Loads batch records matching the good and batch conditions, then copies incoming and
        /// outgoing quantities from the current-stock supply list onto them by batch ID.
        /// </summary>
        public IEnumerable<CBatch> GetCurrentStockBatchQtyList(string goodCnd, string batchCnd, bool noZeroRemain)
        {
            var cnd = "";
            if (!goodCnd.Empty())
            {
                // Formatting with "{0}.Good" points the good condition at the batch's good while
                // leaving a {0} placeholder for GetList.
                cnd = Condition.Merge(cnd, string.Format(goodCnd, "{0}.Good"));
            }
            if (!batchCnd.Empty())
            {
                cnd = Condition.Merge(cnd, string.Format(batchCnd, "{0}"));
            }
            // The ordering is appended after all merges so it stays at the end of the condition
            // text.
            cnd += " order by ltrim({0}.Good.Code),{0}.ExpireDate,{0}.BatchNo";
            var xList = new List<CBatch>(CPersistable.GetList<CBatch>(cnd, false));
            // ToDictionary needs BatchID to be unique across supply rows; a duplicate throws
            // ArgumentException.
            var res = GetCurrentStockBatchSupplyList(goodCnd, batchCnd, noZeroRemain).ToDictionary(i => i.BatchID, i => i);
            foreach (var item in xList)
            {
                // Batches without a supply row keep their existing Calc values. For example, QtyIn
                // 8 and QtyOut 3 give CalcQty 5.
                if (res.ContainsKey(item.ID))
                {
                    var gg = res[item.ID];
                    item.CalcQtyIn = gg.QtyIn;
                    item.CalcQtyOut = gg.QtyOut;
                    item.CalcQty = item.CalcQtyIn - item.CalcQtyOut;
                }
            }
            // Filtering happens after the merge, so batches whose computed quantity is zero or
            // negative are dropped.
            if (noZeroRemain)
            {
                xList = xList.Where(i => i.CalcQty > 0).ToList();
            }
            return xList;
        }
        #endregion

        #region good supply
        /// <summary>
        /// Collects the IDs of leaf nodes that carry a BizRef in the current stock's batch good
        /// tree, restricts goodCnd to them and asks GetBatchSupplyList for their supply.
        /// </summary>
        public IEnumerable<CGoodTurn> GetCurrentStockBatchSupplyList(string goodCnd, string batchCnd, bool noZeroRemain)
        {
            var tlist = "";
            foreach (IInvGoodNode bnode in Instance().GetBatchGoodTree(Instance().CurrentStock, false))
            {
                if (bnode.IsLeaf && bnode.BizRef != null)
                {
                    // Builds a comma list such as "12,15,40" for the in clause.
                    if (tlist != "")
                    {
                        tlist += ",";
                    }
                    tlist += bnode.BizRef.ID.ToString();
                }
            }
            // If the tree has no such leaves, goodCnd is left unrestricted.
            if (!tlist.Empty())
            {
                goodCnd = Condition.Merge(goodCnd, $"{{0}}.ID in ({tlist})");
            }
            return GetBatchSupplyList(goodCnd, null, null, false, null, false, noZeroRemain, false, null);
        }

        public Tuple<bool, string> ExistInvDocAfter(string xStartDate, EInvDocType xInvDocType, CStock xStock, string xCnd)
        {
            // Runs the async check synchronously through CalrenorOther.RunSync.
            return CalrenorOther.RunSync(() => ExistInvDocAfterAsync(xStartDate, xInvDocType, xStock, xCnd));
        }

        /// <summary>
        /// Lists the distinct, name-ordered stock names of documents of the given type dated
        /// strictly after xStartDate, matching the stock and extra condition. It returns (true, "A,
        /// B") when any exist and (false, null) otherwise.
        /// </summary>
        public async Task<Tuple<bool, string>> ExistInvDocAfterAsync(string xStartDate, EInvDocType xInvDocType, CStock xStock, string xCnd)
        {
            // find any InvDoc 
            var qParam = new QueryParam()
            {
                Select = "distinct {0}.Stock.Name",
                Condition = Condition.Merge(
                    Condition.MakeNumeric("{0}.Stock", xStock?.ID ?? 0)
                    , Condition.MakeNumeric("{0}.InvDocType", (int)xInvDocType)
                    , Condition.MakeGreaterThan("{0}.GenericDoc.DocDate", xStartDate)
                    , xCnd) + " order by {0}.Stock.Name"
            };
            var invDocStockNames = await CPersistable.GetListAsync<string, CInvDoc>(qParam);
            if (invDocStockNames != null && invDocStockNames.Any())
            {
                return Tuple.Create(true, string.Join(", ", invDocStockNames));
            }
            else
            {
                return Tuple.Create(false, (string) null);
            }
        }
        #endregion

        #region pricing process

        /// <summary>
        /// Marker text appended to priced item descriptions. UndoPricing strips it with REPLACE, so
        /// both must produce the same translated text.
        /// </summary>
        private string systemPricedDsc => "قيمت گذاري شده".Translate();
    
        /// <summary>
        /// Copies the source item's unit price onto the destination, converting between the good's
        /// two units. For example, with UnitRatio 12, a source price of 120 in the good's main unit
        /// becomes 10 when the destination uses the other unit. It also links the destination
        /// document to the pricing and copies account, SubSb and Center values.
        /// </summary>
        private void setItemPrice(CInvDocItem xSourceItem, CInvDocItem xDestItem, CInvPricing xInvPricing)
        {
            #region unit amount
            if (xDestItem.Unit.ID == xSourceItem.Unit.ID)
            {
                xDestItem.UnitAmount = xSourceItem.UnitAmount;
            }
            else
            {
                if (xSourceItem.Unit.ID == xSourceItem.Good.Unit.ID)
                {
                    xDestItem.UnitAmount = xSourceItem.UnitAmount / xSourceItem.Good.UnitRatio;
                }
                else
                {
                    xDestItem.UnitAmount = xSourceItem.UnitAmount * xSourceItem.Good.UnitRatio;
                }
            }
            #endregion
            // The " - " separator is added only when a description already exists.
            xDestItem.Dsc += (xDestItem.Dsc.Empty() ? "" : " - ") + systemPricedDsc;
            xDestItem.InvDoc.InvPricing = xInvPricing;
            xDestItem.Account = xSourceItem.Account;
            xDestItem.SubSb = xSourceItem.SubSb;
            xDestItem.Account2 = xSourceItem.Account2;
            xDestItem.InvDoc.SubSb = xSourceItem.InvDoc.SubSb;
            xDestItem.InvDoc.Center = xSourceItem.InvDoc.Center;
        }
        /// <summary>
        /// Undoes xInvPricing together with every later pricing in the same scope. It resets priced
        /// issue and receipt items and their documents, then deletes the pricing items and
        /// pricings.
        /// </summary>
        public void UndoPricing(CInvPricing xInvPricing)
        {
            var pricingDate = xInvPricing.PricingDate;
            // When PricingByStock is set, every lookup is limited to the pricing's stock;
            // otherwise pricings of all stocks are involved.
            var stockCnd = PricingByStock ? Condition.MakeNumeric("{0}.Stock", xInvPricing.Stock?.ID) : "";
            // find last pricing date
            var qParam = new QueryParam()
            {
                Select = "{0}.PricingDate",
                Condition = Condition.Merge(
                    Condition.MakeLessThan("{0}.PricingDate", pricingDate)
                    , stockCnd) + " order by {0}.PricingDate desc"
            };
            // With no earlier pricing the date becomes "". That sorts before any non-empty
            // InvClosingDate, so the check below then throws. Dates are compared as strings, so
            // they must share a sortable format.
            string lastPricingDate = (CPersistable.Get<string, CInvPricing>(qParam)) ?? "";
            #region undo date restriction
            if (lastPricingDate.CompareTo(InvClosingDate) < 0)
            {
                throw new CException("تاريخ قيمت گذاري به قبل از تاريخ بستن دوره انبار بر نمي‌گردد".Translate());
            }
            #endregion
            #region undo exist after restriction
            // Issue documents with status Confirmed or higher, dated after the previous pricing,
            // block the undo. Item2 carries their stock names into the message.
            var invDocCheck = ExistInvDocAfter(lastPricingDate, EInvDocType.GoodOut, xInvPricing.Stock, Condition.MakeNumericGreaterThanOrEqual("{0}.GenericDoc.DocStatus", (double)EDocStatus.Confirmed));
            if (invDocCheck.Item1)
            {
                throw new CException("به علت وجود حواله‌هاي تاييد ريالي، رسيدگي يا قطعي شده در {0} قبل از تاريخ قيمت گذاري، امكان برگشت قيمت گذاري وجود ندارد".Translate(invDocCheck.Item2));
            }
            #endregion
            
            var dbs = new DBSession(false, true);

            // find pricings from last pricing date
            var pricingIDs = CPersistable.GetList<int, CInvPricing>(new QueryParam
            {
                Select = "{0}.ID",
                Condition = Condition.Merge(
                    Condition.MakeGreaterThan("{0}.PricingDate", lastPricingDate)
                    , stockCnd)
            });
            // Produces a list such as "(3,7,9)" for the SQL in clauses.
            var pricingIDsCond = "(" + string.Join(",", pricingIDs) + ")";

            // undo invdoc item pricing (sql)
            var qry = "update invdocitem";
            qry += " set amount=0, unitamount=0";
            qry += " from invdocitem ,invdoc";
            qry += " where " + Condition
                .Merge("invdocitem.invdocid = invdoc.id"
                , "invdoc.InvDocType = " + ((int)EInvDocType.GoodOut).ToString()
                , "invdoc.InvPricingID in " + pricingIDsCond);
            // This runs before the link is cleared, because this update and the later ones find
            // their rows through invdoc.InvPricingID.
            dbs.ExecuteNonQuerySQL(qry);
            // undo invdoc linking (sql)
            qry = "update invdoc";
            qry += " set invpricingid = null";
            qry += " from invdoc";
            qry += " where " + Condition
                .Merge("invdoc.InvDocType = "
                + ((int)EInvDocType.GoodOut).ToString()
                , "invdoc.InvPricingID in " + pricingIDsCond);
            dbs.ExecuteNonQuerySQL(qry);

            // undo invpricingitem items (sql)
            qry = "update invdocitem";
            // Receipt items also lose their amounts, and only the marker text is removed from dsc;
            // a " - " separator added before it stays.
            qry += " set amount=0, unitamount=0 , dsc=REPLACE(dsc,'" + systemPricedDsc + "','')";
            qry += " from invdocitem ,invdoc";
            qry += " where " + Condition
                .Merge("invdocitem.invdocid = invdoc.id"
                , "invdoc.InvDocType = " + ((int)EInvDocType.GoodIn).ToString()
                , "invdoc.InvPricingID in " + pricingIDsCond);
            dbs.ExecuteNonQuerySQL(qry);
            // undo invpricingitem docstatus (sql)
            qry = "update genericdoc";
            // Receipts go back to Pending, the status GoodInBatchPricing selects.
            qry += " set docstatus = " + ((int)EDocStatus.Pending).ToString();
            qry += " from invdoc, genericdoc";
            qry += " where " + Condition
                .Merge("invdoc.id = genericdoc.id"
                , "invdoc.InvDocType = " + ((int)EInvDocType.GoodIn).ToString()
                , "invdoc.InvPricingID in " + pricingIDsCond);
            dbs.ExecuteNonQuerySQL(qry);
            // undo invpricingitem linking (sql)
            qry = "update invdoc";
            // Together with Pending, QtyConfirm matches the filter in GoodInBatchPricing, so these
            // receipts can be priced again.
            qry += " set invpricingid = null, qtystatus = " + ((int)EQtyStatus.QtyConfirm).ToString();
            qry += " from invdoc";
            qry += " where " + Condition
                .Merge("invdoc.InvDocType = "
                + ((int)EInvDocType.GoodIn).ToString()
                , "invdoc.InvPricingID in " + pricingIDsCond);
            dbs.ExecuteNonQuerySQL(qry);

            // undo invpricingitem items
            qry = "delete InvPricingItem where InvPricingID in " + pricingIDsCond;
            // Pricing items are removed with SQL before the pricings are deleted through the
            // session, all within the same DBSession.
            dbs.ExecuteNonQuerySQL(qry);
            // delete pricings
            dbs.Session.Delete("from CInvPricing where ID in " + pricingIDsCond);

            // Nothing is committed until every update and delete above has run.
            dbs.Commit();
        }
        /// <summary>
        /// Averages positive unit amounts of Confirmed-or-later receipt items for one good,
        /// optionally per stock and date range. It returns 0 when no row matches.
        /// </summary>
        public double GetAverageGoodInUnitAmount(DBSession dbs, CStock xStock
            , string xStartDate, string xEndDate, IInvGood xGood)
        {
            //find average of good purchase price
            var hql = "select AVG(i.UnitAmount) from CInvDocItem i";
            hql += " where i.InvDoc.InvDocType = " + ((int)EInvDocType.GoodIn).ToString();
            hql += " and i.Good.ID = " + xGood.ID.ToString();
            if (xStock != null)
            {
                hql += " and i.InvDoc.Stock.ID = " + xStock.ID.ToString();
            }
            // Excludes unpriced lines so they do not pull the average down. For example, 100, 0
            // and 200 average to 150, not 100.
            hql += " and i.UnitAmount > 0";
            hql += " and i.InvDoc.GenericDoc.DocStatus >= " + ((int)EDocStatus.Confirmed).ToString();
            if (!xStartDate.Empty())
            {
                // Dates are bound as named parameters; the matching SetString calls below use the
                // same emptiness checks.
                hql += " and i.InvDoc.GenericDoc.DocDate >= :startDate";
            }
            if (!xEndDate.Empty())
            {
                hql += " and i.InvDoc.GenericDoc.DocDate <= :endDate";
            }
            var query = dbs.Session.CreateQuery(hql);
            if (!xStartDate.Empty())
            {
                query.SetString("startDate", xStartDate);
            }
            if (!xEndDate.Empty())
            {
                query.SetString("endDate", xEndDate);
            }
            var res = query.SetMaxResults(1).UniqueResult();
            if (res != null)
            {
                return (double)res;
            }
            return 0;
        }
        /// <summary>
        /// Sets the unit amount on Pending, quantity-confirmed receipt items of one good in one
        /// stock within the date range, in date and document number order. Changes go through the
        /// loaded entities and are saved by the commit.
        /// </summary>
        public void GoodInBatchPricing(CStock xStock, string xStartDate, string xEndDate
            , IInvGood xGood, double xUnitAmount, bool xOverwriteAmount)
        {
            var dbs = new DBSession(false, true);
            try
            {
                //prepare condition
                var cnd = "";
                // The empty initial value is replaced at once by the date condition.
                cnd = Condition.Make("i.InvDoc.GenericDoc.DocDate", xStartDate, xEndDate);
                cnd = Condition.Merge(cnd, "i.InvDoc.Stock.ID = " + xStock.ID.ToString());
                cnd = Condition.Merge(cnd, "i.Good.ID = " + xGood.ID.ToString());
                cnd = Condition.Merge(cnd, "i.InvDoc.InvDocType = " + ((int)EInvDocType.GoodIn).ToString());
                cnd = Condition.Merge(cnd, "i.InvDoc.GenericDoc.DocStatus = " + ((int)EDocStatus.Pending).ToString());
                cnd = Condition.Merge(cnd, "i.InvDoc.QtyStatus = " + ((int)EQtyStatus.QtyConfirm).ToString());
                //process
                var hql = "select i from CInvDocItem i";
                if (cnd != "")
                {
                    hql += " where " + cnd;
                }
                hql += " order by i.InvDoc.GenericDoc.DocDate,i.InvDoc.GenericDoc.DocNo  ";
                var items = dbs.GetList(hql);
                foreach (CInvDocItem xInvDocItem in items)
                {
                    // With xOverwriteAmount false, only unpriced lines change. For example, items
                    // priced 0 and 50 become xUnitAmount and 50.
                    if (xOverwriteAmount || xInvDocItem.UnitAmount == 0)
                    {
                        xInvDocItem.UnitAmount = xUnitAmount;
                    }
                }
                dbs.Commit();
                // The log records xStock's name, but its last argument is the current stock's ID.
                Log.AddLog("INVENTORY", null, null, null,
                    " انبار جاري: ".Translate() + xStock.Name
                    + " كالا: ".Translate() + xGood.Code.ToString()
                    + " قيمت واحد: ".Translate() + xUnitAmount.ToString(),
                    "قيمت گذاري دسته اي رسيدها ".Translate(),
                    Instance().CurrentStock.ID);
            }
            catch (Exception ex)
            {
                // The session is closed only if it is still open, and the exception is then
                // rethrown.
                if (dbs.Session.IsOpen)
                    dbs.Close();
                throw ex;
            }
        }
        #endregion


        public CInvDoc GenerateInvDoc(DBSession xDbs, CInvDocKind xInvDocKind, IGoodDocRef xGoodDocRef, string xComments)
        {
            // Creates a document of the kind's type that refers to the goods document. Its stock
            // comes from CurrentStock, not from a parameter.
            CInvDoc xIDoc = CInvDoc.New(xInvDocKind.InvDocType);
            xIDoc.InvDocKind = xInvDocKind;
            xIDoc.RefDoc = (CGenericDoc)xGoodDocRef;
            xIDoc.QtyStatus = EQtyStatus.QtyConfirm;  //سند مرجع تایید شده است پس طبیعتا اثر موجودی نیز اعمال شده است
            xIDoc.DocStatus = EDocStatus.Pending;
            xIDoc.Stock = CurrentStock;
            xIDoc.Comments = xComments;
            // Saves through the caller's session when one is given, otherwise on its own.
            if (xDbs != null)
            {
                xDbs.Save(xIDoc);
            }
            else
            {
                xIDoc.Save();
            }
            return xIDoc;
        }

        public IList<CGoodTurn> GetGoodSupplyList(string goodCnd
            , string startDate, string endDate
            , CStock stock, double fromValue = 0, double toValue = 0
            , string invDocKindCnd = null, bool noZeroRemain = false, bool noEffectInSupply = false, bool groupByStock = false, bool groupByBatch = false, bool groupByPacking = false, string packingCnd = "")
        {
            // Opens a DBSession and passes it to the overload below.
            return CalrenorOther.RunWithDBSession(dbs =>
                            GetGoodSupplyList(dbs, goodCnd, startDate, endDate, stock, fromValue, toValue, invDocKindCnd, noZeroRemain, noEffectInSupply, groupByStock, groupByBatch, groupByPacking, packingCnd), true);
        }

        public IList<CGoodTurn> GetGoodSupplyList(DBSession dbs, string goodCnd
            , string startDate, string endDate
            , CStock stock, double fromValue, double toValue
            , string invDocKindCnd, bool noZeroRemain, bool noEffectInSupply = false, bool groupByStock = false, bool groupByBatch = false, bool groupByPacking = false, string packingCnd = "")
        {
            // A null DBSession is passed on as a null ISession.
            return GetGoodSupplyList(dbs?.Session, goodCnd, startDate, endDate, stock, fromValue, toValue, invDocKindCnd, noZeroRemain, noEffectInSupply, groupByStock, groupByBatch, groupByPacking, packingCnd);
        }
        public IList<CGoodTurn> GetGoodSupplyList(NHibernate.ISession s, string goodCnd
            , string startDate, string endDate
            , CStock stock, double fromValue, double toValue
            , string invDocKindCnd, bool noZeroRemain, bool noEffectInSupply = false, bool groupByStock = false, bool groupByBatch = false, bool groupByPacking = false, string packingCnd = "")
        {
            // Excludes service goods; IsNull treats a missing flag as not a service.
            goodCnd = Condition.Merge(goodCnd, $"IsNull({{0}}.IsService,0)=0");
            // Clearing the PricingForbidden bit with & ~ leaves the remaining status bits as the
            // quantity status mask passed to GetGoodTurn.
            int xQtyStatus = CalrenorOther.GetEnumOrValue<EQtyStatus>()
                & ~(int)EQtyStatus.PricingForbidden; //تمام اسناد به‌جز اسناد ممنوع الاثر در محاسبه موجودی
            var xList = GetGoodTurn(s, goodCnd, startDate, endDate
                        , true  // include service without calculating supply
                        , true, groupByBatch, false, false, false
                        , noEffectInSupply
                        , false, false, xQtyStatus, stock, null
                        , null, invDocKindCnd.Format("invDocKind"), groupByStock, false, groupByPacking, packingCnd);
            #region calculate  fromValue, toValue, noZeroRemain
            // noZeroRemain returns at once, so fromValue and toValue are ignored when it is set.
            if (noZeroRemain)
            {
                return xList.Where(i => i.Remain != 0).ToList();
            }
            // Zero means no bound, so an exact bound of 0 cannot be requested. For example,
            // fromValue 5 and toValue 0 keep rows with Remain >= 5.
            if (fromValue != 0)
            {
                xList = xList.Where(i => i.Remain >= fromValue).ToList();
            }
            if (toValue != 0)
            {
                xList = xList.Where(i => i.Remain <= toValue).ToList();
            }
            #endregion
            return xList;
        }

        /// <summary>
        /// Keeps goods whose OldRemain and Remain are both positive. Each good's Remain is then
        /// replaced with Math.Min(OldRemain, OldRemain + direct), where direct is the smallest
        /// Remain per good from a second GetGoodTurn call with different flags.
        /// </summary>
        public IList<CGoodTurn> GetGoodIdleSupplyList(string goodCnd, string startDate, string endDate, CStock stock, bool noEffectInSupply = false)
        {
            goodCnd = Condition.Merge(goodCnd, $"IsNull({{0}}.IsService,0)=0");
            int xQtyStatus = CalrenorOther.GetEnumOrValue<EQtyStatus>()
                & ~(int)EQtyStatus.PricingForbidden; //تمام اسناد به‌جز اسناد ممنوع الاثر در محاسبه موجودی
            // Passes true here, while the second GetGoodTurn call below passes false in the same
            // position.
            var result = Instance().GetGoodTurn(goodCnd, startDate, endDate
                        , true  // include service without calculating supply
                        , true, false, false, false, false, noEffectInSupply, false, false, xQtyStatus, stock).Where(i => i.OldRemain > 0 && i.Remain > 0).ToList();
            //calc qtyout 
            var allSupplyTr = Instance().GetGoodTurn(goodCnd, startDate, endDate
                        , false
                        , false, false, false, false, false, noEffectInSupply, false, false, xQtyStatus, stock).GroupBy(i => i.GoodID).Select(e => new { GoodID = e.Key, Remain = e.Min(i => i.Remain) }).ToDictionary(i => i.GoodID, i => i.Remain);

            foreach (var r in result)
            {
                // A good missing from the dictionary leaves direct at 0, so its Remain equals
                // OldRemain. With OldRemain 10, a direct of -4 gives 6, while a direct of 3 gives
                // 10.
                allSupplyTr.TryGetValue(r.GoodID, out var direct);
                r.Remain = Math.Min(r.OldRemain, r.OldRemain + direct);
            }
            return result;
        }

        #region good and goodgroup
        public IList<IGood> GetGoods(CStock xStock, string cnd)
        {
            // With a stock, limits goods to the tree nodes under that stock's good groups; with no
            // stock, cn is null and only cnd is passed to Merge.
            string cn = xStock == null ? null : GoodFactory.GetTreeCondition(ETreePart.Node, "{0}", "{0} in (select sg.ID from CStock s join s.GoodGroups sg where s=" +
                xStock.ID.ToString() + ")", true);
            return CPersistable.GetList<IGood>(Condition.Merge(cnd, cn));
        }

        public IList<IGood> GetGoods(CStock xStock)
        {
            // Same lookup with no extra condition.
            return GetGoods(xStock, null);
        }
        #endregion
    }
}
