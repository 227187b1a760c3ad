/*
 * Builds turnover reviews over a subject tree, once for payment items (PaySbjReview) and once for
 * receipt items (RcvSbjReview), and the two classes mirror each other. The master method runs one
 * grouped query that sums amounts per leaf path into a prior-period column and an in-period
 * column. It then walks the tree nodes returned for the node filter and adds every leaf row whose
 * path starts with the node's path, so each node shows its subtree total. The detail method runs a
 * second grouped query over the table named by the "detail" parameter, keeps rows under the given
 * master path, and folds consecutive rows that share an item code into one. Both methods read
 * their inputs from a string-keyed dictionary and return rows whose property names match
 * GetColumns.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Hql;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Threading.Tasks;

namespace Solvorio.Treasury
{
    /// <summary>
    /// Review row for payment items; the two methods fill OldTurning and intTurning, and SumRemain
    /// is derived from them.
    /// </summary>
    public class PaySbjReview : ReviewRow
    {
        /// <summary>
        /// Builds one row per tree node visible to the user, with prior-period and in-period
        /// payment turnover summed over its subtree.
        /// </summary>
        public static async Task<IList<ReviewRow>> GetReviewMasterDataAsync(Dictionary<string, object> param)
        {
            // The dictionary indexer throws KeyNotFoundException if no "factory" entry exists; the
            // other inputs are read through CalrenorVal.
            var factory = param["factory"] as ITreeFactory;
            // nodeCnd filters the tree listing further down, while itemCnd filters the items that
            // the grouped query sums.
            var nodeCondition = param.CalrenorVal<string>("nodeCnd");
            var itemCondition = param.CalrenorVal<string>("itemCnd");
            var fromDate = param.CalrenorVal<string>("fromDate");
            var toDate = param.CalrenorVal<string>("toDate");
            var withTurn = param.CalrenorVal<bool>("withTurn");
            var withOldTurn = param.CalrenorVal<bool>("withOldTurn");

            // Without a start date there is no "before" range, so the prior-period turnover is
            // forced off.
            if(fromDate.Empty()) withOldTurn = false;
            // An empty end date means the period runs up to today's Shamsi date.
            if (toDate.Empty()) toDate = CalrenorDateTime.ShamsiToday();

            // Only the item filter reaches the query condition, so an empty itemCnd leaves just
            // the Group By clause.
            string condition = "";
            if (!itemCondition.Empty()) 
                condition = itemCondition.Merge(condition);

            // The prior-period sum covers only documents dated strictly before fromDate, so it
            // never overlaps the in-period column; quotes are doubled before embedding.
            string condOldTurn = withOldTurn ? "sum(case when gd.DocDate < '" + fromDate?.Replace("'", "''") +"' then {0}.Amount else 0 end)" : "0";
            // Each result row has three columns, in this order: leaf path, prior sum and in-period
            // sum. The loop below reads them by position as r[0], r[1] and r[2]. The {0}
            // placeholders are left unformatted here and passed on inside QueryParam.
            string select = "leaf.Path as path" +
                             "\r\n                            ," + condOldTurn + " as OldTurning" +
                             "\r\n                            ,sum(case when " + Condition.Make("gd.DocDate", fromDate, toDate) + " then {0}.Amount else 0 end) as IntTurning";

            // The right join makes Sbj the preserved side, and grouping by leaf.Path yields one
            // row per path. The condition string is placed directly before " Group By", so it must
            // be a fragment that can precede that clause.
            var queryParam = new QueryParam()
            {
                Select = select,
                Join = "join {0}.RcvPay.GenericDoc gd right join {0}.Sbj leaf ",
                Condition = condition + " Group By leaf.Path",
            };

            // rows holds the whole grouped result and is scanned once for every tree node, so the
            // work grows as nodes times rows.
            var rows = await CPersistable.GetListAsync<object[], CPaySbjItem>(queryParam, true);
            var list = new List<ReviewRow>();

            // nodeCondition is followed directly by an Order By. An empty filter therefore yields
            // only the ordering, and ltrim sorts codes without their leading spaces.
            string strCond = nodeCondition;
            string final_condition = (strCond + " Order By ltrim({0}.Code)");

            // Each node returned for this condition becomes exactly one row, and rows keep the
            // code order of the listing.
            foreach (ITreeNode node in factory.GetTreeListForUser(null, final_condition, true))
            {
                var row = new PaySbjReview() { TreeNode = node };
                // The prefix match rolls a subtree up into its node. With node path "01" and leaf
                // rows "0101" (20) and "0102" (30), the node gets 50; a row whose path equals the
                // node's own path is counted as well.
                foreach (var r in rows)
                    if (Convert.ToString(r[0]).StartsWith(node.Path))
                    {
                        row.OldTurning += Convert.ToDouble(r[1]);
                        row.intTurning += Convert.ToDouble(r[2]);
                    }

                // With withTurn set, nodes with no in-period turnover are dropped even if they
                // have prior-period turnover.
                if (!withTurn || (withTurn && row.intTurning != 0))
                    list.Add(row);
            }
            // A parent and each of its descendants get separate rows, so the same amount appears
            // at every level of the tree.
            return list;
        }


        /// <summary>
        /// Lists the detail items (by code) under the selected master node, with their prior-period
        /// and in-period payment turnover.
        /// </summary>
        public static async Task<IList<ReviewRow>> GetReviewDetailDataAsync(Dictionary<string, object> param)
        {
            var factory = param["factory"];
            var itemCondition = param.CalrenorVal<string>("itemCnd");
            var fromDate = param.CalrenorVal<string>("fromDate");
            var toDate = param.CalrenorVal<string>("toDate");
            // The detail grid uses its own flag keys, so its filters are set independently of the
            // master's withTurn and withOldTurn.
            var withTurn = param.CalrenorVal<bool>("detailWithTurn");
            var withOldTurn = param.CalrenorVal<bool>("detailWithOldTurn");
            // Only query rows whose mstr.Path starts with this path are kept in the loop below.
            var masterNodePath = param.CalrenorVal<string>("masterNodePath");

            // detail.Name picks the joined detail property. For example, a Name of "SubSb" gives
            // "{0}.SubSb" and switches on the SubSb column and join variant below.
            var detail = param.CalrenorVal<ReviewDataInfo>("detail");

            var join_tbl_sbj = "{0}.Sbj";
            var join_tbl = "{0}." + detail.Name;

            // Conditions written against the full {0}.RcvPay.GenericDoc path are rewritten to the
            // gd alias, which the join below gives to that entity.
            if (!itemCondition.Empty())
                itemCondition = itemCondition.Replace("{0}.RcvPay.GenericDoc", "gd");

            var condition = Condition.Merge(itemCondition, "");

            // For the SubSb detail the item's own SubSb wins and the payment's SubSb is the
            // fallback; the +0 and +'' keep each column's numeric or string type.
            var strSelect = join_tbl.Contains("SubSb") ? " mstr.Path,isnull(psis.Code, rps.Code)+0,isnull(psis.Name, rps.Name)+'',isnull(psis.ID, rps.ID)+0 "
                                                       : " mstr.Path, LTrim(dtls.Code), dtls.Name, dtls.ID ";
            // This becomes the fifth column of each row (r[4]); when withOldTurn is off it is the
            // literal 0.
            var oldremain = withOldTurn ? "sum(case when gd.DocDate < '" + fromDate?.Replace("'", "''") + "' then {0}.Amount else 0 end) " : "0";
            
            // As in the master query, an empty toDate is replaced by today before the in-period
            // range is built as a plain between on both dates.
            if (toDate.Empty()) toDate = CalrenorDateTime.ShamsiToday();
            // Column layout is path, code, name, id, prior sum, in-period sum, read below as r[0]
            // through r[5].
            var select = strSelect + " , " + oldremain + " as OldRemain," +
                     "\r\n                     sum(case when gd.DocDate between '" + fromDate?.Replace("'", "''") + "' and '" + toDate?.Replace("'", "''") + "' then {0}.Amount else 0 end) as IntRemain ";

            // Both join variants bind GenericDoc as gd, Sbj as mstr and the detail table as dtls.
            // The SubSb variant also left joins the payment's SubSb (rps) and the item's SubSb
            // (psis), which feed the isnull pairs. Group By repeats strSelect, so the grouping
            // keys equal the selected plain columns. Order By drops " mstr.Path,": " mstr.Path,
            // LTrim(dtls.Code), dtls.Name, dtls.ID " sorts as " LTrim(dtls.Code), dtls.Name,
            // dtls.ID , mstr.Path".
            var queryParam = new QueryParam()
            {
                Select = select,
                Join = join_tbl.Contains("SubSb") ? "join {0}.RcvPay.GenericDoc gd join " + join_tbl_sbj + " mstr left join " + join_tbl + " dtls "
                                                    + "left join {0}.RcvPay.SubSb rps left join {0}.SubSb psis"
                                                  : "join {0}.RcvPay.GenericDoc gd join " + join_tbl_sbj + " mstr left join " + join_tbl + " dtls",
                Condition = condition + " Group By " + strSelect + " Order By " + strSelect.Replace(" mstr.Path,", "") + ", mstr.Path",
            };

            // Same grouped query mechanism as the master, run over payment items.
            var rows = await CPersistable.GetListAsync<object[], CPaySbjItem>(queryParam, true);

            var list = new List<ReviewRow>();
            // lastrecord is the row currently being accumulated; null means no row has been
            // started yet.
            PaySbjReview lastrecord = null;
            foreach (var r in rows)
                if (Convert.ToString(r[0]).StartsWith(masterNodePath))
                {
                    // In the plain variant the code arrives as trimmed text, so it must contain
                    // only digits or Convert.ToInt64 throws FormatException; a null code becomes
                    // 0.
                    var itemCode = Convert.ToInt64(r[1]);
                    var OldTurning = Convert.ToDouble(r[4]);
                    var InTurning = Convert.ToDouble(r[5]);

                    // Consecutive rows with the same code come from different master paths and are
                    // added into one row; this only works because rows arrive ordered.
                    if (lastrecord == null || lastrecord.Code != itemCode)
                    {
                        
                        // The assignment inside Add both appends the new row and makes it the
                        // accumulator for the rows that follow. Its ID is then set from r[3] as an
                        // Int32.
                        list.Add(lastrecord = new PaySbjReview()
                        {
                            Code = itemCode,
                            Name = Convert.ToString(r[2]),
                            OldTurning = OldTurning,
                            intTurning = InTurning,
                        });
                        ((BViewModel)lastrecord).ID = Convert.ToInt32(r[3]);
                    }
                    else
                    {
                        // Example: code 5 under path A with 10 prior and 2 in-period, then code 5
                        // under path B with 4 and 1, gives a single row of 14 and 3.
                        lastrecord.OldTurning += OldTurning;
                        lastrecord.intTurning += InTurning;
                    }
                }

            // Items with no turnover at all are always removed; with withTurn, items with no
            // in-period turnover are removed as well.
            list.RemoveAll(r => {
                // Every element added above is a PaySbjReview, so the null check never removes
                // anything by itself. A row of 100 prior and 0 in-period is kept unless withTurn
                // is set.
                var x = r as PaySbjReview;
                return (x != null && ((x.OldTurning == 0 && x.intTurning == 0) || (withTurn && x.intTurning == 0))); });

            // The list keeps the query order, by code first.
            return list;
        }


        /// <summary>
        /// Grid columns; the property names must match the member names of this class.
        /// </summary>
        public static ReviewColumn[] GetColumns() => new List<ReviewColumn>() {
            new ReviewColumn("Code",        "شماره".Translate(), typeof(int),    100, false, false),
            new ReviewColumn("Name",        "عنوان".Translate(), typeof(string), 100, true, false),
            new ReviewColumn("OldTurning",  "گردش قبل".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 130, false, true, true),
            new ReviewColumn("intTurning",  "گردش دوره".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 130, false, true, true),
            new ReviewColumn("SumRemain",   "جمع".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 130, false, true, true)
        }.ToArray();

        /// <summary>
        /// Both methods use these as accumulators, starting from the default 0 and adding one query
        /// row at a time.
        /// </summary>
        public double OldTurning { get; set; }
        public double intTurning { get; set; }
        /// <summary>
        /// Total of both columns, e.g. 1,200 prior plus 300 in period gives 1,500.
        /// </summary>
        public double SumRemain { get { return OldTurning + intTurning; } }
    }

    /// <summary>
    /// Review row for receipt items, with the same turnover members as PaySbjReview; its queries
    /// run over CRcvSbjItem instead of CPaySbjItem.
    /// </summary>
    public class RcvSbjReview : ReviewRow
    {
        /// <summary>
        /// Same as the payment version but over receipt items; the date rules and subtree roll-up
        /// are identical.
        /// </summary>
        public static async Task<IList<ReviewRow>> GetReviewMasterDataAsync(Dictionary<string, object> param)
        {
            var factory = param["factory"] as ITreeFactory;
            var nodeCondition = param.CalrenorVal<string>("nodeCnd");
            var itemCondition = param.CalrenorVal<string>("itemCnd");
            var fromDate = param.CalrenorVal<string>("fromDate");
            var toDate = param.CalrenorVal<string>("toDate");
            var withTurn = param.CalrenorVal<bool>("withTurn");
            var withOldTurn = param.CalrenorVal<bool>("withOldTurn");

            // With no start date there is no prior range, so the prior column is turned off here
            // too.
            if (fromDate.Empty()) withOldTurn = false;
            if (toDate.Empty()) toDate = CalrenorDateTime.ShamsiToday();

            string condition = "";
            if (!itemCondition.Empty())
                condition = itemCondition.Merge(condition);

            // Prior-period turnover counts only documents dated strictly before fromDate.
            string condOldTurn = withOldTurn ? "sum(case when gd.DocDate < '" + fromDate?.Replace("'", "''") + "' then {0}.Amount else 0 end)" : "0";
            // Same three-column layout as the payment master: path, prior sum, in-period sum.
            string select = "leaf.Path as path" +
                             "\r\n                            ," + condOldTurn + " as OldTurning" +
                             "\r\n                            ,sum(case when " + Condition.Make("gd.DocDate", fromDate, toDate) + " then {0}.Amount else 0 end) as IntTurning";

            var queryParam = new QueryParam()
            {
                Select = select,
                Join = "join {0}.RcvPay.GenericDoc gd right join {0}.Sbj leaf ",
                Condition = condition + " Group By leaf.Path",
            };

            // The receipt item type is the only difference from the payment query.
            var rows = await CPersistable.GetListAsync<object[], CRcvSbjItem>(queryParam, true);
            var list = new List<ReviewRow>();

            string strCond = nodeCondition;
            string final_condition = (strCond + " Order By ltrim({0}.Code)");

            // Node rows follow the code order of the listing and are rolled up by path prefix
            // exactly as in the payment version.
            foreach (ITreeNode node in factory.GetTreeListForUser(null, final_condition, true))
            {
                var row = new RcvSbjReview() { TreeNode = node };
                foreach (var r in rows)
                    if (Convert.ToString(r[0]).StartsWith(node.Path))
                    {
                        row.OldTurning += Convert.ToDouble(r[1]);
                        row.intTurning += Convert.ToDouble(r[2]);
                    }

                // When withTurn is false, every listed node is kept, including nodes whose sums
                // are zero.
                if (!withTurn || (withTurn && row.intTurning != 0))
                    list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// Receipt counterpart of the detail review; relies on the same ordering by item code to
        /// merge rows.
        /// </summary>
        public static async Task<IList<ReviewRow>> GetReviewDetailDataAsync(Dictionary<string, object> param)
        {
            var factory = param["factory"];
            var itemCondition = param.CalrenorVal<string>("itemCnd");
            var fromDate = param.CalrenorVal<string>("fromDate");
            var toDate = param.CalrenorVal<string>("toDate");
            // An empty end date becomes today's Shamsi date before the in-period between range is
            // built.
            if (toDate.Empty()) toDate = CalrenorDateTime.ShamsiToday();
            var withTurn = param.CalrenorVal<bool>("detailWithTurn");
            var withOldTurn = param.CalrenorVal<bool>("detailWithOldTurn");
            var masterNodePath = param.CalrenorVal<string>("masterNodePath");

            var detail = param.CalrenorVal<ReviewDataInfo>("detail");

            var join_tbl_sbj = "{0}.Sbj";
            // detail.Name selects the detail table, and a name containing "SubSb" switches both
            // the select list and the join list.
            var join_tbl = "{0}." + detail.Name;

            if (!itemCondition.Empty())
                itemCondition = itemCondition.Replace("{0}.RcvPay.GenericDoc", "gd");

            var condition = Condition.Merge(itemCondition, "");

            // The +0 and +'' keep the numeric and string types of the isnull results, so positions
            // r[1] through r[3] read the same in both variants.
            var strSelect = join_tbl.Contains("SubSb") ? " mstr.Path,isnull(psis.Code, rps.Code)+0,isnull(psis.Name, rps.Name)+'',isnull(psis.ID, rps.ID)+0 "
                                                       : " mstr.Path, LTrim(dtls.Code), dtls.Name, dtls.ID ";
            var oldremain = withOldTurn ? "sum(case when gd.DocDate < '" + fromDate?.Replace("'", "''") + "' then {0}.Amount else 0 end) " : "0";

            var select = strSelect + " , " + oldremain + " as OldRemain," +
                     "\r\n                     sum(case when gd.DocDate between '" + fromDate?.Replace("'", "''") + "' and '" + toDate?.Replace("'", "''") + "' then {0}.Amount else 0 end) as IntRemain ";

            var queryParam = new QueryParam()
            {
                Select = select,
                Join = join_tbl.Contains("SubSb") ? "join {0}.RcvPay.GenericDoc gd join " + join_tbl_sbj + " mstr left join " + join_tbl + " dtls "
                                                    + "left join {0}.RcvPay.SubSb rps left join {0}.SubSb psis"
                                                  : "join {0}.RcvPay.GenericDoc gd join " + join_tbl_sbj + " mstr left join " + join_tbl + " dtls",
                Condition = condition + " Group By " + strSelect + " Order By " + strSelect.Replace(" mstr.Path,", "") + ", mstr.Path",
            };

            // Rows come back as object arrays in the column order of the select list.
            var rows = await CPersistable.GetListAsync<object[], CRcvSbjItem>(queryParam, true);

            var list = new List<ReviewRow>();
            RcvSbjReview lastrecord = null;
            foreach (var r in rows)
                if (Convert.ToString(r[0]).StartsWith(masterNodePath))
                {
                    var itemCode = Convert.ToInt64(r[1]);
                    var OldTurning = Convert.ToDouble(r[4]);
                    var InTurning = Convert.ToDouble(r[5]);

                    // Rows for the same code are consecutive because the query orders by the
                    // item code before the master path.
                    if (lastrecord == null || lastrecord.Code != itemCode)
                    {

                        // Each new code starts a fresh row that collects its first path's amounts;
                        // later rows for the same code are added to it.
                        list.Add(lastrecord = new RcvSbjReview()
                        {
                            Code = itemCode,
                            Name = Convert.ToString(r[2]),
                            OldTurning = OldTurning,
                            intTurning = InTurning,
                        });
                        ((BViewModel)lastrecord).ID = Convert.ToInt32(r[3]);
                    }
                    else
                    {
                        lastrecord.OldTurning += OldTurning;
                        lastrecord.intTurning += InTurning;
                    }
                }


            // Rows with no turnover at all are dropped; withTurn also drops those with no
            // in-period turnover.
            list.RemoveAll(r => {
                // Only RcvSbjReview rows are ever added, so the cast always succeeds.
                var x = r as RcvSbjReview;
                return (x != null && ((x.OldTurning == 0 && x.intTurning == 0) || (withTurn && x.intTurning == 0))); });


            return list;
        }

        /// <summary>
        /// Column property names must match the members of this class. Code comes first, then Name,
        /// then the three amount columns; the headers are passed through Translate.
        /// </summary>
        public static ReviewColumn[] GetColumns() => new List<ReviewColumn>() {
            new ReviewColumn("Code",        "شماره".Translate(), typeof(int),    100, false, false),
            new ReviewColumn("Name",        "عنوان".Translate(), typeof(string), 100, true, false),
            new ReviewColumn("OldTurning",  "گردش قبل".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 130, false, true, true),
            new ReviewColumn("intTurning",  "گردش دوره".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 130, false, true, true),
            new ReviewColumn("SumRemain",   "جمع".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 130, false, true, true)

        }.ToArray();

        /// <summary>
        /// Filled by both methods above and summed into SumRemain, for example 40 prior plus 60
        /// in-period gives 100.
        /// </summary>
        public double OldTurning { get; set; }
        public double intTurning { get; set; }
        public double SumRemain { get { return OldTurning + intTurning; } }

    }
}
