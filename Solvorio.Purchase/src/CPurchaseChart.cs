/*
 * Builds purchase charts from purchase-document items in three groupings: by month across selected
 * fiscal years, by good, and by vendor. Each public builder reads its settings from the "report"
 * view model and merges the access-manager doc-kind condition and a doc-type filter into the
 * caller's condition. It then runs aggregate queries through the DBSession and fills a
 * CChartReport with CChartData rows. Intermediate values and titles live in thread-static arrays,
 * so calls on one thread share them. The GetInitialize helpers must fill those arrays before the
 * good and vendor builders read them back. For "PurePurchase", reject totals are subtracted from
 * purchase totals.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solvorio.Purchase
{
    /// <summary>
    /// Holds no instance state; all working arrays are per-thread statics that each builder
    /// allocates before use.
    /// </summary>
    public static class CPurchaseChart
    {
        //****************************************************************
        #region مقادیر تخصییص داده ی شده به نمودار به تفکیک سال

        [ThreadStatic]
        private static double[] amountMonth;
        /// <summary>
        /// Reject totals per fiscal year for the current month in "PurePurchase" mode; they are
        /// subtracted from amountMonth.
        /// </summary>
        [ThreadStatic]
        private static double[] amountMonthRej;
        /// <summary>
        /// Per-good values; holds 8 slots after a GetInitialize helper runs, or 1 slot per selected
        /// node in the node loop.
        /// </summary>
        [ThreadStatic]
        private static double[] amountGood;
        /// <summary>
        /// Single-slot reject total for the current good node in "PurePurchase" mode.
        /// </summary>
        [ThreadStatic]
        private static double[] amountGoodRej;
        /// <summary>
        /// Vendor counterpart of amountGood, sized 8 by the GetInitialize helpers or 1 per selected
        /// node.
        /// </summary>
        [ThreadStatic]
        private static double[] amountCustomer;
        /// <summary>
        /// Single-slot reject total for the current vendor node in "PurePurchase" mode.
        /// </summary>
        [ThreadStatic]
        private static double[] amountCustomerRej;
        #endregion
        //****************************************************************
        #region آرایه ی جنس

        [ThreadStatic]
        static string[] yearTitle;
        /// <summary>
        /// Titles matching amountGood; the final array becomes the chart's ValueTitles in
        /// GetPurchaseByGood.
        /// </summary>
        [ThreadStatic]
        private static string[] goodTitle;
        /// <summary>
        /// Titles matching amountCustomer, later used as ValueTitles in GetPurchaseByVendor.
        /// </summary>
        [ThreadStatic]
        private static string[] customerTitle;
        /// <summary>
        /// Calendar month of the current fiscal-year position; the value left by the last fiscal
        /// year in the inner loop labels each chart row.
        /// </summary>
        [ThreadStatic]
        private static int month;
        #endregion
        //****************************************************************
        public static CChartReport GetPurchaseByMonth(ViewModel param, DBSession dbs)
        {

            // Produces a chart with 12 rows, one per position in the fiscal year, and one value
            // per selected fiscal year in each row.
            ViewModel report = (ViewModel)param["report"];
            string title = Convert.ToString(report["title"]);
            string type = Convert.ToString(report["type"]);
            string chartAccording = Convert.ToString(report["chartAccording"]);
            // With "Amount", each item contributes PureAmount minus DiscountAmount, plus TaxAmount
            // and TollAmount (nulls counted as 0) only when the document's HasTax is non-zero; any
            // other setting sums quantities.
            string xSelectStr = chartAccording == "Amount" ? " Sum(i.PureAmount-i.DiscountAmount)+ Sum(Case purchaseDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount, 0.0) + IsNull(i.TollAmount, 0.0) End) " : " Sum(i.Qty) ";

            // Without a fiscal-year condition there is nothing to plot, so the caller receives
            // null instead of a chart.
            if (report["fyearCondition"] == null)
            {
                return null;
            }
            IList<CFYear> fyears = CPersistable.GetList<CFYear>((string)report["fyearCondition"], false);
            int fyearCount = fyears.Count;
            // Each fiscal year is one sample, so every row carries fyearCount values.
            int iSampleCount = fyearCount;
            CChartReport chart = new CChartReport(title, iSampleCount);
            chart.Comments = (string)report["conditionTitle"];
            chart.YTitle = chartAccording == "Amount" ? "مبلغ خريد".Translate() : "تعداد كالا".Translate();
            var isDashBoard = Convert.ToString(report["ISDashBoard"]);
            // Only the exact string "true" enables dashboard mode; anything else, including null,
            // disables it.
            chart.SetAsDashborad = isDashBoard == "true" ? true : false;
            int DashBoardSize = Convert.ToInt32(report["DashBoardItemCount"]);
            chart.DashboardItemCount = DashBoardSize;
            CChartData chartdata = new CChartData();


            string condition = (string)report["condition"];
            // Every query below inherits this merged condition, so the doc-kind restriction
            // applies to all months and years.
            condition = Condition.Merge(condition, AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"), true);
            //گزارش از فاکتور و عودت خرید 
            if (type == "Purchase")
            {
                // "Purchase" and "RejPurchase" fix the doc type here; "PurePurchase" leaves it
                // open because both types are queried separately inside the loop.
                condition = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseInvoice'", true);
            }
            else if (type == "RejPurchase")
            {
                condition = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);
            }

            // i is the 1-based position inside the fiscal year, not a calendar month;
            // FindYearMonth converts it.
            for (int i = 1; i <= 12; i++)
            {
                // A fresh array per position keeps each row's values separate from the previous
                // row's.
                amountMonth = new double[iSampleCount];
                yearTitle = new string[iSampleCount];
                int j = 0;
                foreach (var fyear in fyears)
                {
                    string[] fyearSplit = fyear.StartDate.Split('/');
                    // Maps the position to the calendar year and month of this fiscal year, so
                    // years that start in different months still line up by position.
                    int[] yearmonth = FindYearMonth(i, fyear);
                    string year = (yearmonth[0]).ToString();
                    month = yearmonth[1];

                    if (type == "PurePurchase")
                    {
                        amountMonthRej = new double[iSampleCount];
                        string conditionPure = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseInvoice'", true);
                        string conditionRej = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);
                        amountMonth[j] = GetResultMonth(xSelectStr, month, conditionPure, year, dbs);
                        amountMonthRej[j] = GetResultMonth(xSelectStr, month, conditionRej, year, dbs);
                        // Net value: if purchases were 500 and rejects 120 for that month, the
                        // chart shows 380.
                        amountMonth[j] -= amountMonthRej[j];
                    }
                    else
                    {
                        amountMonth[j] = GetResultMonth(xSelectStr, month, condition, year, dbs);
                    }
                    // Titles are rewritten on every pass with the same fiscal-year order, so the
                    // last pass leaves a complete set.
                    yearTitle[j] = fyear.Title;

                    j++;
                }


                // The row label comes from the month of the last fiscal year processed for this
                // position.
                chartdata.AddItem(CalrenorDateTime.GetShamsiMonth(month), amountMonth);
            }


            // Each value in a row matches the fiscal year at the same index, because both arrays
            // are filled in list order.
            chart.ValueTitles = yearTitle;
            chart.AddChartData(chartdata);
            return chart;
        }

        /// <summary>
        /// Sums xSelectStr for one calendar month of one year under the given condition and returns
        /// 0 when no value comes back.
        /// </summary>
        private static double GetResultMonth(string xSelectStr, int month, string condition, string fyear, DBSession dbs)
        {
            double value = 0;
            string textMonth;
            IList lst;
            // Zero padding keeps the month two digits wide, so text comparison of dates orders
            // correctly: "03" sorts before "11", whereas "3" would not.
            if (month < 10)
            {
                textMonth = "0" + month.ToString();
            }
            else
            {
                textMonth = month.ToString();
            }
            string startDate = "/" + textMonth + "/01";
            // Day 31 is used as the upper bound for every month; because DocDate is compared as
            // text, any valid day of that month falls at or below it.
            string endDate = "/" + textMonth + "/31";

            // The year string prefixes the range, giving bounds like year + "/07/01" and year +
            // "/07/31".
            condition = Condition.Merge(condition, "genericDoc.DocDate >= '" + fyear + startDate + "'", true);
            condition = Condition.Merge(condition, " genericDoc.DocDate <= '" + fyear + endDate + "'", true);

            string sql = " select " + xSelectStr + " from CPurchaseDocItem i " +
                          " left join i.Good good " +
                          " left join i.PurchaseDoc purchaseDoc " +
                          " left join purchaseDoc.Vendor customer " +
                          " left join purchaseDoc.GenericDoc genericDoc " +
                          " where " + condition + " Group By genericDoc.DocType";
            lst = dbs.GetList(sql);

            // A missing row or a null aggregate (no matching items) leaves the value at 0.
            if (lst.Count != 0 && lst[0] != null)
            {
                value = double.Parse(lst[0].ToString());
            }
            return value;
        }

        /// <summary>
        /// Returns {calendar year, calendar month} for position i (1 to 12) of the fiscal year,
        /// taking the year from StartDate or EndDate. Both dates must be in "year/month/…" form.
        /// </summary>
        public static int[] FindYearMonth(int i, CFYear fyear)
        {
            int[] yearmonth = new int[2];
            string[] fyearStart = fyear.StartDate.Split('/');
            string[] fyearEnd = fyear.EndDate.Split('/');
            //ماه تعیین سال مالی
            int monthStart = int.Parse(fyearStart[1]);
            // Adds the offset to the starting month. For example, a start month of 7 with i = 7
            // gives 13.
            monthStart = monthStart + (i - 1);
            // Results up to 12 stay in the start year.
            if (monthStart <= 12)
            {
                yearmonth[0] = int.Parse(fyearStart[0]);
                yearmonth[1] = monthStart;
            }
            else
            {
                // Wraps past December: 13 % 12 = 1, so the month belongs to the end year. With
                // start month ≤ 12 and i ≤ 12 the sum is at most 23, so the remainder stays
                // between 1 and 11.
                monthStart = monthStart % 12;
                yearmonth[0] = int.Parse(fyearEnd[0]);
                yearmonth[1] = monthStart;
            }
            return yearmonth;
        }


        //****************************************************************
        #region نمودار براساس کالا
        public static CChartReport GetPurchaseByGood(ViewModel param, DBSession dbs)
        {
            // Builds a chart of totals per good: one value per selected good node, or, when none
            // are selected, the top goods plus a catch-all bucket.
            ViewModel report = (ViewModel)param["report"];
            string title = Convert.ToString(report["title"]);

            string type = Convert.ToString(report["type"]);
            string goodSql = string.Empty;
            string chartType = Convert.ToString(report["chartType"]);

            string chartAccording = Convert.ToString(report["chartAccording"]);
            string xSelectStr = chartAccording == "Amount" ? " Sum(i.PureAmount-i.DiscountAmount)+ Sum(Case purchaseDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount, 0.0) + IsNull(i.TollAmount, 0.0) End) " : " Sum(i.Qty) ";

            // A missing good condition yields null, as in the month chart.
            if (report["goodCondition"] == null)
            {
                return null;
            }

            IList<IPurchaseGoodNode> goodNodes = CPersistable.GetList<IPurchaseGoodNode>((string)report["goodCondition"], false);
            // Bar charts get one sample per item. Other charts get one sample per selected node,
            // or 8 when none are selected, which matches the 8-slot arrays the GetInitialize
            // helpers allocate.
            int iSampleCount = chartType == "Bar" ? 1 : goodNodes.Count != 0 ? goodNodes.Count : 8;//ارزش مقدار نمودار 

            CChartReport chart = new CChartReport(title, iSampleCount);
            chart.Comments = (string)report["conditionTitle"];
            chart.YTitle = chartAccording == "Amount" ? "مبلغ خريد".Translate() : "تعداد كالا".Translate();
            chart.XTitle = "كالا ها";
            chart.HasCompare = false;
            // Bar charts hide the legend and series labels; every other chart type is drawn as a
            // line chart with both shown.
            chart.ShowLegened = chartType == "Bar" ? false : true;
            chart.eReportType = chartType == "Bar" ? CChartReport.EReportType.eBar : CChartReport.EReportType.eLine;
            chart.ShowSeriesLabels = chartType == "Bar" ? false : true;

            var isDashBoard = Convert.ToString(report["ISDashBoard"]);
            chart.SetAsDashborad = isDashBoard == "true" ? true : false;
            int DashBoardSize = Convert.ToInt32(report["DashBoardItemCount"]);
            chart.DashboardItemCount = DashBoardSize;
            CChartData chartdata = new CChartData();


            string condition = (string)report["condition"];
            condition = Condition.Merge(condition, AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"), true);
            //گزارش از فاکتور و عودت خرید 
            if (type == "Purchase")
            {
                condition = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseInvoice'", true);
            }
            else if (type == "RejPurchase")
            {
                condition = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);
            }
            // With no nodes selected, the goods are discovered from the data instead.
            if (goodNodes.Count <= 0)
            {
                IList lista = new ArrayList();
                if (type == "PurePurchase")
                {
                    // Each call reallocates amountGood and goodTitle to 8 slots, which the loop
                    // below writes into. The helper must therefore run first.
                    lista = GetInitializeGoodPure(xSelectStr, condition, dbs);
                }
                else
                {
                    lista = GetInitializeGood(xSelectStr, condition, dbs);
                }
                for (int h = 0; h < lista.Count; h++)
                {
                    // Each item gets its own one-element array, so each chart row carries a single
                    // value.
                    double[] googValue = new double[1];
                    amountGood[h] = CalrenorOther.GetDoubleArrayValue(((Array)lista[h]), 0);
                    goodTitle[h] = CalrenorOther.GetStringArrayValue(((Array)lista[h]), 1);
                    googValue[0] = amountGood[h];

                    chartdata.AddItem(TrimTo(goodTitle[h]), googValue);
                }
            }
            else
            {
                int i = 0;
                goodTitle = new string[goodNodes.Count];
                foreach (IPurchaseGoodNode node in goodNodes)
                {
                    // A new single-slot array per node gives each chart row its own value array.
                    amountGood = new double[1];
                    goodTitle[i] = TrimTo(node.Name);
                    // The node's persisted tree condition is applied to good.id, so a node covers
                    // whatever goods its condition selects.
                    goodSql = Condition.Merge(condition, node.GetTreeCondition(ETreePart.ePersist, "good.id", true), true);

                    if (type == "PurePurchase")
                    {
                        amountGoodRej = new double[1];
                        string conditionPure = Condition.Merge(goodSql, " genericDoc.DocType = 'PurchaseInvoice'", true);
                        string conditionRej = Condition.Merge(goodSql, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);
                        // The empty string fills GetResultGood's Date parameter, which the query
                        // does not use.
                        amountGood[0] = GetResultGood(xSelectStr, "", conditionPure, dbs);
                        amountGoodRej[0] = GetResultGood(xSelectStr, "", conditionRej, dbs);
                        amountGood[0] -= amountGoodRej[0];
                    }
                    else
                    {
                        amountGood[0] = GetResultGood(xSelectStr, "", goodSql, dbs);
                    }

                    chartdata.AddItem(TrimTo(node.Name), amountGood);
                    i++;
                }
            }



            // In the automatic branch this is the 8-slot array from the helper, so unused trailing
            // slots stay null.
            chart.ValueTitles = goodTitle;
            chart.AddChartData(chartdata);

            return chart;
        }
        /// <summary>
        /// Runs one aggregate with no GROUP BY, so a single total comes back for the whole
        /// condition; null or no row gives 0.
        /// </summary>
        private static double GetResultGood(string selectStr, string Date, string condition, DBSession dbs)
        {
            double value = 0;
            IList lst;
            String sql = " select " + selectStr +
                         " from CPurchaseDocItem i " +
                         " left join i.Good good " +
                         " left join i.PurchaseDoc purchaseDoc " +
                         " left join purchaseDoc.Vendor customer " +
                         " left join purchaseDoc.GenericDoc genericDoc " +
                         " where " + condition;
            lst = dbs.GetList(sql);

            if (lst.Count != 0 && lst[0] != null)
            {
                value = double.Parse(lst[0].ToString());
            }
            return value;
        }
        /// <summary>
        /// Fetches per-good totals in descending order. It keeps the leading rows as separate
        /// entries and sums the rest into one catch-all entry. The list returns {value, title}
        /// pairs and also fills amountGood and goodTitle.
        /// </summary>
        private static IList GetInitializeGood(string selectStr, string condition, DBSession dbs)
        {
            List<object[]> list = new List<object[]>();
            double sum = 0;
            amountGood = new double[8];
            goodTitle = new string[8];

            IList lst = GetListGood(condition, selectStr, dbs);
            // With 8 or more rows, only 5 are kept. For example, 12 rows keep rows 0–4, and rows
            // 5–11 are summed into slot 5. With fewer than 8, every row is kept and the catch-all
            // is added after them.
            int itr = lst.Count >= 8 ? 5 : lst.Count;
            for (int i = 0; i < lst.Count; i++)
            {
                if (i < itr)
                {
                    amountGood[i] = CalrenorOther.GetDoubleArrayValue(((Array)lst[i]), 0);
                    goodTitle[i] = CalrenorOther.GetStringArrayValue(((Array)lst[i]), 1);
                    list.Add(new object[] { amountGood[i], goodTitle[i] });
                }
                else
                {
                    sum += CalrenorOther.GetDoubleArrayValue(((Array)lst[i]), 0);
                }

            }
            // The catch-all entry is always added. With fewer than 8 rows its sum is 0, so 3 rows
            // produce 4 entries.
            amountGood[itr] = sum;
            goodTitle[itr] = "ساير".Translate();
            list.Add(new object[] { amountGood[itr], goodTitle[itr] });
            return list;
        }
        /// <summary>
        /// Same top-rows-plus-remainder result as GetInitializeGood, but with each good's reject
        /// total subtracted from its purchase total.
        /// </summary>
        private static IList GetInitializeGoodPure(string selectStr, string condition, DBSession dbs)
        {
            List<object[]> list = new List<object[]>();
            double sum = 0;
            amountGood = new double[8];
            goodTitle = new string[8];


            string conditionPure = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseInvoice'", true);
            string conditionRej = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);

            IList lst = GetListGood(conditionPure, selectStr, dbs);
            IList lstRej = GetListGood(conditionRej, selectStr, dbs);
            IList goodIdList = new List<object>();

            int i = 0;
            // Records the good id from column 2 of each purchase row so reject rows can be matched
            // to it.
            foreach (object[] obj in lst)
            {
                goodIdList.Add(CalrenorOther.GetIntArrayValue(((Array)lst[i]), 2));

                i++;
            }
            int k = 0;
            foreach (object[] j in lstRej)
            {
                int lstRejGoodId = CalrenorOther.GetIntArrayValue(((Array)lstRej[k]), 2);
                // Ids are stored as boxed ints; List<object>.Contains compares with Equals, so
                // equal ids match despite boxing.
                if (!goodIdList.Contains(lstRejGoodId))
                {
                    // A good that only has rejects appears with a negative total. For example, a
                    // reject of 40 becomes -40.
                    Double doubleNgativeValue = 0 - CalrenorOther.GetDoubleArrayValue(((Array)lstRej[k]), 0);
                    // Reject-only rows are appended after the purchase rows, which came back
                    // sorted, so they sit at the end unless the list is short.
                    lst.Add(new object[] { doubleNgativeValue, j[1], j[2] });
                }
                else
                {
                    int x = 0;
                    // Every purchase row with the matching id is reduced, for example 500 - 120 =
                    // 380, written back into the row array in place.
                    foreach (object[] l in lst)
                    {
                        if (CalrenorOther.GetIntArrayValue(((Array)lst[x]), 2) == lstRejGoodId)
                        {
                            Double doubleValue = CalrenorOther.GetDoubleArrayValue(((Array)lst[x]), 0) - CalrenorOther.GetDoubleArrayValue(((Array)lstRej[k]), 0);
                            l[0] = doubleValue;
                        }
                        x++;
                    }
                }
                k++;
            }


            // Ranking uses the row order after merging: purchase rows keep their original order by
            // gross value, and net values are not re-sorted.
            int itr = lst.Count >= 8 ? 5 : lst.Count;
            for (int j = 0; j < lst.Count; j++)
            {
                if (j < itr)
                {
                    amountGood[j] = CalrenorOther.GetDoubleArrayValue(((Array)lst[j]), 0);
                    goodTitle[j] = CalrenorOther.GetStringArrayValue(((Array)lst[j]), 1);
                    list.Add(new object[] { amountGood[j], goodTitle[j] });
                }
                else
                {
                    sum += CalrenorOther.GetDoubleArrayValue(((Array)lst[j]), 0);
                }
            }
            amountGood[itr] = sum;
            goodTitle[itr] = "ساير".Translate();
            list.Add(new object[] { amountGood[itr], goodTitle[itr] });
            return list;
        }

        /// <summary>
        /// Returns rows of {aggregate, good.Name, good.id} grouped per good and ordered by the
        /// aggregate, largest first.
        /// </summary>
        private static IList GetListGood(string condition, string selectStr, DBSession dbs)
        {
            String sql = " select " + selectStr + ", good.Name,good.id " +
                         " from CPurchaseDocItem i " +
                         " left join i.Good good " +
                         " left join i.PurchaseDoc purchaseDoc " +
                         " left join purchaseDoc.Vendor customer " +
                         " left join purchaseDoc.GenericDoc genericDoc " +
                         " where " + condition + " group by good.id,good.Name " +
                         " order by " + selectStr + " desc ";
            return dbs.GetList(sql);

        }

        #endregion

        #region نمودار براساس مشتری
        //*********************************************************
        public static CChartReport GetPurchaseByVendor(ViewModel param, DBSession dbs)
        {

            // Builds a chart of totals per vendor, mirroring GetPurchaseByGood: selected vendor
            // nodes, or the top vendors plus a catch-all bucket when none are selected.
            ViewModel report = (ViewModel)param["report"];
            string title = Convert.ToString(report["title"]);

            string type = Convert.ToString(report["type"]);
            string chartType = Convert.ToString(report["chartType"]);
            string customerSql = "";

            string chartAccording = Convert.ToString(report["chartAccording"]);
            string xSelectStr = chartAccording == "Amount" ? " Sum(i.PureAmount-i.DiscountAmount)+ Sum(Case purchaseDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount, 0.0) + IsNull(i.TollAmount, 0.0) End) " : " Sum(i.Qty) ";

            if (report["vendorCondition"] == null)
            {
                return null;
            }
            // Vendor nodes come from the person manager's IVendor factory tree list, filtered by
            // the report's vendor condition.
            IList<IPersonNode> customerNodes = CPersonMgr.GetFactory<IVendor>().GetTreeList((string)report["vendorCondition"], true);
            // One sample for bar charts, otherwise one per node, or 8 to match the helper arrays
            // when no node is selected.
            int iSampleCount = chartType == "Bar" ? 1 : customerNodes.Count != 0 ? customerNodes.Count : 8;

            CChartReport chart = new CChartReport(title, iSampleCount);
            chart.Comments = (string)report["conditionTitle"];
            chart.YTitle = chartAccording == "Amount" ? "مبلغ خريد".Translate() : "تعداد كالا".Translate();
            chart.XTitle = "فروشندگان".Translate();
            chart.HasCompare = false;
            chart.ShowLegened = chartType == "Bar" ? false : true;
            chart.eReportType = chartType == "Bar" ? CChartReport.EReportType.eBar : CChartReport.EReportType.eLine;
            chart.ShowSeriesLabels = chartType == "Bar" ? false : true;

            var isDashBoard = Convert.ToString(report["ISDashBoard"]);
            chart.SetAsDashborad = isDashBoard == "true" ? true : false;
            int DashBoardSize = Convert.ToInt32(report["DashBoardItemCount"]);
            chart.DashboardItemCount = DashBoardSize;
            CChartData chartdata = new CChartData();


            string condition = (string)report["condition"];
            condition = Condition.Merge(condition, AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"), true);
            //گزارش از فاکتور و عودت خرید 
            if (type == "Purchase")
            {
                condition = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseInvoice'", true);
            }
            else if (type == "RejPurchase")
            {
                condition = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);
            }
            // No selected vendors means the vendors are taken from the data, ranked by total.
            if (customerNodes.Count <= 0)
            {
                IList lista = new ArrayList();
                if (type == "PurePurchase")
                {
                    // The helper allocates amountCustomer and customerTitle with 8 slots before
                    // this loop writes back into them.
                    lista = GetInitializeCustomerPure(xSelectStr, condition, dbs);
                }
                else
                {
                    lista = GetInitializeCustomer(xSelectStr, condition, dbs);
                }
                for (int h = 0; h < lista.Count; h++)
                {
                    double[] googValue = new double[1];

                    amountCustomer[h] = CalrenorOther.GetDoubleArrayValue(((Array)lista[h]), 0);
                    customerTitle[h] = CalrenorOther.GetStringArrayValue(((Array)lista[h]), 1);



                    googValue[0] = amountCustomer[h];

                    chartdata.AddItem(TrimTo(customerTitle[h]), googValue);
                }

            }
            else
            {
                int i = 0;
                customerTitle = new string[customerNodes.Count];
                foreach (ITreeNode node in customerNodes)
                {
                    // A new single-slot array per vendor node keeps each row's value separate.
                    amountCustomer = new double[1];
                    customerTitle[i] = TrimTo(node.Name);

                    // "customer" is the query alias for purchaseDoc.Vendor, so the node condition
                    // filters by vendor id.
                    customerSql = Condition.Merge(condition, node.GetTreeCondition(ETreePart.ePersist, "customer.id", true), true);

                    if (type == "PurePurchase")
                    {
                        amountCustomerRej = new double[1];
                        string conditionPure = Condition.Merge(customerSql, " genericDoc.DocType = 'PurchaseInvoice'", true);
                        string conditionRej = Condition.Merge(customerSql, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);
                        amountCustomer[0] = GetResultCustomer(xSelectStr, "", conditionPure, dbs);
                        amountCustomerRej[0] = GetResultCustomer(xSelectStr, "", conditionRej, dbs);
                        // Net per vendor: purchase total minus reject total under the same node
                        // condition.
                        amountCustomer[0] -= amountCustomerRej[0];
                    }
                    else
                    {
                        amountCustomer[0] = GetResultCustomer(xSelectStr, "", customerSql, dbs);
                    }

                    chartdata.AddItem(TrimTo(node.Name), amountCustomer);
                    i++;
                }
            }
            chart.AddChartData(chartdata);


            // ValueTitles holds either the per-node titles or the 8-slot helper array, depending
            // on the branch taken.
            chart.ValueTitles = customerTitle;

            return chart;
        }
        /// <summary>
        /// Single aggregate total for a vendor condition, with no GROUP BY; null or no row gives 0.
        /// Date is not used in the query.
        /// </summary>
        private static double GetResultCustomer(string xSelectStr, string Date, string condition, DBSession dbs)
        {
            double value = 0;
            IList lst;
            String sql = " select " + xSelectStr +
                         " from CPurchaseDocItem i " +
                         " left join i.Good good " +
                         " left join i.PurchaseDoc purchaseDoc " +
                         " left join purchaseDoc.Vendor customer " +
                         " left join purchaseDoc.GenericDoc genericDoc " +
                         " where " + condition;
            lst = dbs.GetList(sql);


            if (lst.Count != 0 && lst[0] != null)
            {
                value = double.Parse(lst[0].ToString());
            }
            return value;
        }
        /// <summary>
        /// Vendor version of GetInitializeGood: keeps 5 rows when there are 8 or more, otherwise
        /// all rows, and adds a catch-all entry holding the sum of the remainder.
        /// </summary>
        private static IList GetInitializeCustomer(string xSelectStr, string condition, DBSession dbs)
        {
            List<object[]> list = new List<object[]>();
            double sum = 0;
            amountCustomer = new double[8];
            customerTitle = new string[8];

            IList lst = GetListCustomer(xSelectStr, condition, dbs);
            // For example, 10 vendors give rows 0–4 as entries and rows 5–9 summed into slot 5.
            int itr = lst.Count >= 8 ? 5 : lst.Count;
            for (int i = 0; i < lst.Count; i++)
            {
                if (i < itr)
                {
                    amountCustomer[i] = CalrenorOther.GetDoubleArrayValue(((Array)lst[i]), 0);
                    customerTitle[i] = CalrenorOther.GetStringArrayValue(((Array)lst[i]), 1);
                    list.Add(new object[] { amountCustomer[i], customerTitle[i] });
                }
                else
                {
                    sum += CalrenorOther.GetDoubleArrayValue(((Array)lst[i]), 0);
                }
            }
            amountCustomer[itr] = sum;
            customerTitle[itr] = "ساير".Translate();
            list.Add(new object[] { amountCustomer[itr], customerTitle[itr] });
            return list;
        }

        /// <summary>
        /// Nets vendor reject totals against purchase totals by vendor id in column 2 before
        /// applying the same top-rows-plus-remainder cut.
        /// </summary>
        private static IList GetInitializeCustomerPure(string xSelectStr, string condition, DBSession dbs)
        {
            List<object[]> list = new List<object[]>();
            double sum = 0;
            amountCustomer = new double[8];
            customerTitle = new string[8];


            string conditionPure = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseInvoice'", true);
            string conditionRej = Condition.Merge(condition, " genericDoc.DocType = 'PurchaseRejectInvoice'", true);

            IList lst = GetListCustomer(xSelectStr, conditionPure, dbs);
            IList lstRej = GetListCustomer(xSelectStr, conditionRej, dbs);
            IList customerIdList = new List<object>();

            int i = 0;
            foreach (object[] obj in lst)
            {
                customerIdList.Add(CalrenorOther.GetIntArrayValue(((Array)lst[i]), 2));

                i++;
            }
            int k = 0;
            foreach (object[] j in lstRej)
            {
                int lstRejCustomerId = CalrenorOther.GetIntArrayValue(((Array)lstRej[k]), 2);
                // A vendor with rejects but no purchases is appended with its reject total
                // negated.
                if (!customerIdList.Contains(lstRejCustomerId))
                {
                    Double doubleNgativeValue = 0 - CalrenorOther.GetDoubleArrayValue(((Array)lstRej[k]), 0);
                    lst.Add(new object[] { doubleNgativeValue, j[1], j[2] });
                }
                else
                {
                    int x = 0;
                    // Matching purchase rows are reduced in place by the reject total.
                    foreach (object[] l in lst)
                    {
                        if (CalrenorOther.GetIntArrayValue(((Array)lst[x]), 2) == lstRejCustomerId)
                        {
                            Double doubleValue = CalrenorOther.GetDoubleArrayValue(((Array)lst[x]), 0) - CalrenorOther.GetDoubleArrayValue(((Array)lstRej[k]), 0);
                            l[0] = doubleValue;
                        }
                        x++;
                    }
                }
                k++;
            }

            // The cut uses the merged list in its current order; appended reject-only vendors come
            // last.
            int itr = lst.Count >= 8 ? 5 : lst.Count;
            for (int j = 0; j < lst.Count; j++)
            {
                if (j < itr)
                {
                    amountCustomer[j] = CalrenorOther.GetDoubleArrayValue(((Array)lst[j]), 0);
                    customerTitle[j] = CalrenorOther.GetStringArrayValue(((Array)lst[j]), 1);
                    list.Add(new object[] { amountCustomer[j], customerTitle[j] });
                }
                else
                {
                    sum += CalrenorOther.GetDoubleArrayValue(((Array)lst[j]), 0);
                }
            }
            amountCustomer[itr] = sum;
            customerTitle[itr] = "ساير".Translate();
            list.Add(new object[] { amountCustomer[itr], customerTitle[itr] });
            return list;
        }

        /// <summary>
        /// Returns rows of {aggregate, customer.Name, customer.id} per vendor, ordered by the first
        /// column, largest first.
        /// </summary>
        private static IList GetListCustomer(string xSelectStr, string condition, DBSession dbs)
        {
            String sql = " select " + xSelectStr + ", customer.Name,customer.id " +
                         " from CPurchaseDocItem i " +
                         " left join i.Good good " +
                         " left join i.PurchaseDoc purchaseDoc " +
                         " left join purchaseDoc.Vendor customer " +
                         " left join purchaseDoc.GenericDoc genericDoc " +
                         " where " + condition + " group by customer.id,customer.Name " +
                         " order by 1 desc ";
            return dbs.GetList(sql);
        }
        #endregion  
        /// <summary>
        /// Shortens labels for the chart: trims whitespace, then returns strings of up to 30
        /// characters unchanged. Longer ones become "..." followed by their first 30 characters, 33
        /// in all; for example, a 45-character name keeps characters 0–29. The input must not be
        /// null, since Trim is called on it.
        /// </summary>
        public static string TrimTo(string str)
        {
            int maxLength = 30;
            str = str.Trim();
            if (str.Length <= maxLength)
            {
                return str;
            }
            else
            {
                return "..." + str.Substring(0, maxLength);
            }
        }
    }
}
