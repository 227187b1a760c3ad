/*
 * Builds sales chart reports from a report view model. One report compares monthly totals across
 * fiscal years, and the others total sales per good, customer or sale agent as bar or pie data.
 * Each public Get* method reads the report settings and picks a select expression, either net
 * amount with tax and toll or quantity. It merges access, document-type and node conditions into
 * an HQL where clause and runs one aggregate query per point, or two for 'PureSale', where every
 * value is invoices minus reject invoices. When no goods, customers or agents are chosen, the
 * GetInitialize* helpers return the top rows plus a remainder slot and also fill the thread-static
 * arrays, which the caller then reads and overwrites, so the helper must run first on the same
 * thread.
 */
namespace Solvorio.Sale
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Solvorio.Common;
    using Solvorio.Kernel;
    using Solvorio.Person;
    using Solvorio.Resource;
    using Solvorio.Tree;
    using Solvorio.Treasury;
    /// <summary>
    /// Holds no instance state; the only shared state is the thread-static arrays below, which each
    /// thread sees as its own copy and which start as null on every thread until a method assigns
    /// them.
    /// </summary>
    public static class CSaleChart
    {
        #region GetSaleByMonth
        /// <summary>
        /// Per-year values for the month being filled, one slot per fiscal year. It is reallocated
        /// for every month because the array itself is handed to the chart data.
        /// </summary>
        [ThreadStatic]
        private static double[] amountMonth;
        /// <summary>
        /// Reject-invoice totals per fiscal year, used only while computing 'PureSale' months to
        /// subtract from amountMonth.
        /// </summary>
        [ThreadStatic]
        private static double[] amountMonthRej;
        /// <summary>
        /// Good amounts: eight slots when a GetInitializeGood* helper fills the top list, or a
        /// single slot per selected good, reallocated for each good because it is passed to
        /// AddItem.
        /// </summary>
        [ThreadStatic]
        private static double[] amountGood;
        [ThreadStatic]
        private static double[] amountGoodRej;
        /// <summary>
        /// Customer amounts, also reused by the agent report for agent amounts; sized eight by the
        /// initializer helpers or one per selected node.
        /// </summary>
        [ThreadStatic]
        private static double[] amountCustomer;
        [ThreadStatic]
        private static double[] amountCustomerRej;
        /// <summary>
        /// Fiscal year titles in cFYears order; rebuilt every month, and the copy from the last
        /// month becomes the chart's value titles.
        /// </summary>
        [ThreadStatic]
        private static String[] yearTitle;
        /// <summary>
        /// Good titles that end up as the chart's value titles; filled by the initializer helpers
        /// or with trimmed names of the selected goods.
        /// </summary>
        [ThreadStatic]
        private static String[] goodTitle;
        /// <summary>
        /// Customer titles, shared with the agent report in the same way as amountCustomer.
        /// </summary>
        [ThreadStatic]
        private static String[] customerTitle;
        /// <summary>
        /// Calendar month most recently computed by FindYearMonth; after the inner year loop it
        /// still holds the month of the last fiscal year, and that month names the chart row.
        /// </summary>
        [ThreadStatic]
        private static int month;

        /// <summary>
        /// Returns one chart row per month position of the fiscal year, each row holding one value
        /// per fiscal year in the year condition, or null when no year condition is given.
        /// </summary>
        public static CChartReport GetSaleByMonth(ViewModel param, DBSession dbs)
        {
            ViewModel vmReport = (ViewModel)param["report"];
            string reportTitle = Convert.ToString(vmReport["title"]);
            string xCriteria = Convert.ToString(vmReport["type"]);
            string chartAccording = Convert.ToString(vmReport["chartAccording"]);
            // For 'Amount' each item adds PureAmount minus DiscountAmount, plus TaxAmount and
            // TollAmount only when its document has tax. For example, pure 100, discount 10, tax 9
            // and toll 1 give 100 on a taxed document and 90 on an untaxed one. Any other setting
            // sums quantities.
            string xSelectStr = chartAccording == "Amount" ? (" Sum(i.PureAmount-i.DiscountAmount)" +
            "+ Sum(Case saleDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount, 0.0) + IsNull(i.TollAmount, 0.0) End) ")
            : (" Sum(i.Qty) ");
            // Without a fiscal year condition there is nothing to compare, so callers must handle
            // a null chart.
            if (vmReport["fyearCondition"] == null)
                return null;
            IList<CFYear> cFYears = Solvorio.Common.CPersistable.GetList<CFYear>((string)vmReport["fyearCondition"], false);
            int years = cFYears.Count;
            // One series per fiscal year, so each month row carries one bar per year.
            CChartReport chart = new CChartReport(reportTitle, years);
            chart.Comments = (string)vmReport["conditionTitle"];
            chart.YTitle = chartAccording == "Amount" ? ("مبلغ فروش").Translate() : "تعداد كالا".Translate();
            string xToDasboard = Convert.ToString(vmReport["ISDashBoard"]);
            // Only the exact lowercase text "true" marks the chart for the dashboard.
            chart.SetAsDashborad = xToDasboard == "true" ? true : false;
            // Convert.ToInt32 turns a missing value into 0.
            int xCount = Convert.ToInt32(vmReport["DashBoardItemCount"]);
            chart.DashboardItemCount = xCount;
            CChartData chartData = new CChartData();
            string xCondition = (string)vmReport["condition"];
            // Restricts the query to the document kinds the access manager allows on
            // genericDoc.DocKind.
            xCondition = Condition.Merge(xCondition, Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"), true);
            // 'Sale' and 'RejectSale' fix the document type once here. 'PureSale' and any other
            // type leave it open; 'PureSale' then adds each type per query.
            if (xCriteria == "Sale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'Invoice' ", true);
            }
            else if (xCriteria == "RejectSale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
            }
            // yy counts months from the start of each fiscal year (1 to 12), not calendar months;
            // FindYearMonth maps it to a calendar year and month.
            for (int yy = 1; yy <= 12; yy++)
            {
                amountMonth = new double[years];
                yearTitle = new string[years];
                int counter = 0;
                foreach (CFYear cFYear in cFYears)
                {
                    var cYearEndDate = cFYear.StartDate.Split('/');
                    // Element 0 is the calendar year, used as the date prefix in the query;
                    // element 1 is the calendar month.
                    int[] yearMonth = FindYearMonth(yy, cFYear);
                    string year = yearMonth[0].ToString();
                    month = yearMonth[1];

                    // Net sale needs two queries for the same month: invoices and reject invoices
                    // on the same base condition.
                    if (xCriteria == "PureSale")
                    {
                        amountMonthRej = new double[years];
                        string xTypeCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'Invoice' ", true);
                        string xRejCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
                        amountMonth[counter] = GetResultMonth(xSelectStr, month, xTypeCondition, year, dbs);
                        amountMonthRej[counter] = GetResultMonth(xSelectStr, month, xRejCondition, year, dbs);
                        // Net value, for example invoices 500 and rejects 120 give 380.
                        amountMonth[counter] = (amountMonth[counter] - amountMonthRej[counter]);
                    }
                    else
                    {
                        amountMonth[counter] = GetResultMonth(xSelectStr, month, xCondition, year, dbs);
                    }
                    yearTitle[counter] = cFYear.Title;
                    ++counter;
                }

                // The row label uses the month of the last fiscal year processed, so fiscal years
                // with different start months share one label.
                chartData.AddItem(CalrenorDateTime.GetShamsiMonth(month), amountMonth);
            }
            // Titles come from the last month's loop; every month walks cFYears in the same order,
            // so the titles match each row's values.
            chart.ValueTitles = yearTitle;
            chart.AddChartData(chartData);
            return chart;
        }

        /// <summary>
        /// Returns the aggregate for one calendar month of one year under the given condition, or 0
        /// when nothing matches.
        /// </summary>
        private static double GetResultMonth(string xSelectStr, int month, string condition, string fyear, DBSession dbs)
        {
            double result = 0;

            IList list;
            // Zero-pads the month, so 7 becomes "07" and the bounds stay in two-digit form, such
            // as year + "/07/01".
            string m = (month < 10) ? "0" + month.ToString() : month.ToString();

            string startDate = "/" + m + "/01";
            // Day 31 is used as the upper bound for every month, so the range always reaches the
            // month's last day.
            string endDate = "/" + m + "/31";
            condition = Solvorio.Common.Condition.Merge(condition, "genericDoc.DocDate >= '" + fyear + startDate + "'", true);
            condition = Solvorio.Common.Condition.Merge(condition, " genericDoc.DocDate <= '" + fyear + endDate + "'", true);
            // The query groups by document type and only the first group's sum is read below; the
            // agent join is added only when CSaleMgr.UseSaleAgent is on.
            string Hql = " select " + xSelectStr + 
            " from CSaleDocItem i " + 
            " left join i.Good good " + 
            " left join i.SaleDoc saleDoc " + 
            " left join saleDoc.Customer customer " + 
            (CSaleMgr.UseSaleAgent ? " left join saleDoc.Agent agent " : "") + 
            " left join saleDoc.GenericDoc genericDoc " +
            " where " + condition + " Group By genericDoc.DocType";
            list = dbs.GetList(Hql);

            // An empty result or a null sum, when no item matches, leaves the result at 0.
            if (list.Count != 0)
            {
                if (list[0] != null)
                {
                    result = double.Parse(list[0].ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Maps month position i of a fiscal year to {calendar year, calendar month} by reading
        /// StartDate and EndDate as '/'-separated text with the year first and the month second.
        /// For example, start month 10 with i = 5 gives 14, which wraps to month 2 of the end
        /// date's year.
        /// </summary>
        public static int[] FindYearMonth(int i, CFYear fyear)
        {
            int[] x = new int[2];
            string[] cYearStartDate = fyear.StartDate.Split('/');
            string[] cYearEndDate = fyear.EndDate.Split('/');
            int y = int.Parse(cYearStartDate[1]);
            y = y + i - 1;
            // Positions that stay within twelve belong to the start date's year.
            if (y <= 12)
            {
                x[0] = int.Parse(cYearStartDate[0]);
                x[1] = y;
            }
            else
            {
                // The sum reaches at most 23 (start month 12, i = 12), so the modulo always lands
                // on 1 to 11.
                y = y % 12;
                x[0] = int.Parse(cYearEndDate[0]);
                x[1] = y;
            }
            return x;
        }
        #endregion

        #region GetSaleByGood

        /// <summary>
        /// Returns a bar or pie chart of sales per good: per selected good when a good condition
        /// yields nodes, otherwise the best-selling goods plus a remainder slot. Returns null when
        /// no good condition is given.
        /// </summary>
        public static CChartReport GetSaleByGood(ViewModel param, DBSession dbs)
        {

            ViewModel vmReport = (ViewModel)param["report"];
            string reportTitle = Convert.ToString(vmReport["title"]);
            string xCriteria = Convert.ToString(vmReport["type"]);
            string xCondition = "";

            string chartType = Convert.ToString(vmReport["chartType"]);
            string chartAccording = Convert.ToString(vmReport["chartAccording"]);
            string xSelectStr = chartAccording == "Amount" ? (" Sum(i.PureAmount-i.DiscountAmount)" +
            "+ Sum(Case saleDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount, 0.0) + IsNull(i.TollAmount, 0.0) End) ")
            : (" Sum(i.Qty) ");
            if (vmReport["goodCondition"] == null)
                return null;
            // Goods chosen by the user's good condition; an empty list switches to the automatic
            // top-goods path below.
            IList<ISaleGoodNode> cGoods = Solvorio.Common.CPersistable.GetList<ISaleGoodNode>((string)vmReport["goodCondition"], false);

            // Bar charts use one series holding every good as a category. Pie charts use one slot
            // per selected good, or eight when none are chosen, which matches the eight-slot
            // arrays of the initializer helpers.
            int Count = chartType == "Bar" ? 1 : (cGoods.Count != 0 ? cGoods.Count : 8);
            CChartReport chart = new CChartReport(reportTitle, Count);
            chart.Comments = (string)vmReport["conditionTitle"];
            chart.YTitle = chartAccording == "Amount" ? ("مبلغ فروش").Translate() : "تعداد كالا".Translate();
            chart.XTitle = "كالا ها";
            chart.HasCompare = false;
            // Pie charts show a legend and slice labels; bar charts show neither.
            chart.ShowLegened = chartType == "Bar" ? false : true;
            chart.eReportType = chartType == "Bar" ? CChartReport.EReportType.Bar : CChartReport.EReportType.Pie;
            chart.ShowSeriesLabels = chartType == "Bar" ? false : true;
            string xToDasboard = Convert.ToString(vmReport["ISDashBoard"]);
            chart.SetAsDashborad = xToDasboard == "true" ? true : false;
            int xCount = Convert.ToInt32(vmReport["DashBoardItemCount"]);
            chart.DashboardItemCount = xCount;
            CChartData chartData = new CChartData();

            xCondition = (string)vmReport["condition"];
            xCondition = Condition.Merge(xCondition, Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"), true);
            if (xCriteria == "Sale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'Invoice' ", true);
            }
            else if (xCriteria == "RejectSale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
            }

            // With no goods chosen, the helper both returns {amount, title} pairs and allocates
            // amountGood and goodTitle with eight slots, so the indexing below stays within bounds
            // because the list never exceeds eight entries.
            if (cGoods.Count <= 0)
            {
                IList y = new ArrayList();
                if (xCriteria == "PureSale")
                {
                    y = GetInitializeGoodPure(xSelectStr, xCondition, dbs);
                }
                else
                {
                    y = GetInitializeGood(xSelectStr, xCondition, dbs);
                }
                for (int i = 0; i < y.Count; i++)
                {
                    amountGood[i] = CalrenorOther.GetDoubleArrayValue((Array)y[i], 0);
                    goodTitle[i] = CalrenorOther.GetStringArrayValue((Array)y[i], 1);
                    // A fresh one-element array per item keeps each chart item's value separate.
                    double[] xx = new double[1];
                    xx[0] = amountGood[i];
                    chartData.AddItem(TrimTo(goodTitle[i]), (double[])xx);
                }
            }
            else
            {
                int i = 0;
                goodTitle = new string[cGoods.Count];
                foreach (ISaleGoodNode cGood in cGoods)
                {
                    // A new array per good, because the previous one is already held by the chart
                    // data.
                    amountGood = new double[1];
                    goodTitle[i] = TrimTo(cGood.Name);
                    // Adds the tree condition for this good node (ETreePart.SELF) on good.id to
                    // the shared condition.
                    string xGoodCondition = Condition.Merge(xCondition, cGood.GetTreeCondition(Solvorio.Common.ETreePart.SELF, "good.id", true), true);

                    if (xCriteria == "PureSale")
                    {
                        amountGoodRej = new double[1];
                        string xTypeCondition = Condition.Merge(xGoodCondition, " genericDoc.DocType = 'Invoice' ", true);
                        string xRejCondition = Condition.Merge(xGoodCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
                        amountGood[0] = GetResultGood(xSelectStr, "", xTypeCondition, dbs);
                        amountGoodRej[0] = GetResultGood(xSelectStr, "", xRejCondition, dbs);
                        amountGood[0] = (amountGood[0] - amountGoodRej[0]);
                    }
                    else
                    {
                        amountGood[0] = GetResultGood(xSelectStr, "", xGoodCondition, dbs);
                    }

                    chartData.AddItem(TrimTo(cGood.Name), amountGood);

                    ++i;
                }
            }
            // Titles are untrimmed helper titles on the automatic path and trimmed names on the
            // selected path.
            chart.ValueTitles = goodTitle;
            chart.AddChartData(chartData);
            return chart;
        }

        /// <summary>
        /// Runs one ungrouped aggregate over the condition and returns it as a double, or 0 when
        /// the sum is null or no row comes back.
        /// </summary>
        private static double GetResultGood(string selectStr, string Date, string condition, DBSession dbs)
        {
            double result = 0;

            IList list;

            string Hql = " select " + selectStr + " from CSaleDocItem i " + 
                                                  " left join i.Good good " + 
                                                  " left join i.SaleDoc saleDoc " + 
                                                  " left join saleDoc.Customer customer " + 
                                                  (CSaleMgr.UseSaleAgent ? " left join saleDoc.Agent agent " : "") + 
                                                  " left join saleDoc.GenericDoc genericDoc " +
                         " where " + condition;
            list = dbs.GetList(Hql);

            if (list.Count != 0)
            {
                if (list[0] != null)
                {
                    result = double.Parse(list[0].ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the five largest goods and sums the rest when there are at least eight rows;
        /// otherwise it keeps every row. It always appends a remainder entry. For example, 10 rows
        /// give rows 0 to 4 plus a remainder of rows 5 to 9 (6 entries), and 3 rows give 3 entries
        /// plus a zero remainder.
        /// </summary>
        private static IList GetInitializeGood(string selectStr, string condition, DBSession dbs)
        {
            List<object[]> lst = new List<object[]>();
            double sum = 0;
            amountGood = new double[8];
            goodTitle = new string[8];
            IList y = GetListGood(condition, selectStr, dbs);
            // The cut is 5 when there are eight or more rows; otherwise it is the row count, at
            // most 7, so the remainder slot always fits in the eight-slot arrays.
            int index = y.Count >= 8 ? 5 : y.Count;
            for (int i = 0; i < y.Count; i++)
            {
                if (i < index)
                {
                    amountGood[i] = CalrenorOther.GetDoubleArrayValue((Array)y[i], 0);
                    goodTitle[i] = CalrenorOther.GetStringArrayValue((Array)y[i], 1);
                    lst.Add(new object[] { amountGood[i], goodTitle[i] });
                }
                else
                {
                    sum = sum + CalrenorOther.GetDoubleArrayValue((Array)y[i], 0);
                }
            }
            // The remainder goes in the slot right after the kept rows and is 0 when every row was
            // kept.
            amountGood[index] = sum;
            goodTitle[index] = ("ساير").Translate();
            lst.Add(new object[] { amountGood[index], goodTitle[index] });
            return lst;
        }

        /// <summary>
        /// Same top-five scheme as GetInitializeGood, but each good's value is its invoice total
        /// minus its reject total. For example, invoices A 100 and B 50 with rejects B 20 and C 10
        /// give A 100, B 30 and C -10.
        /// </summary>
        private static IList GetInitializeGoodPure(string selectStr, string condition, DBSession dbs)
        {
            List<object[]> lst = new List<object[]>();
            double sum = 0;
            amountGood = new double[8];
            goodTitle = new string[8];
            string xTypeCondition = Condition.Merge(condition, " genericDoc.DocType = 'Invoice' ", true);
            string xRejCondition = Condition.Merge(condition, " genericDoc.DocType = 'RejectInvoice' ", true);
            IList invoiceRows = GetListGood(xTypeCondition, selectStr, dbs);
            IList rejectRows = GetListGood(xRejCondition, selectStr, dbs);
            // Good ids from column 2 of the invoice rows; boxed ints compare by value, so Contains
            // finds matching ids.
            IList cGoods = new List<object>();

            int iy = 0;
            foreach (object word in invoiceRows)
            {
                object[] x = (object[])word;
                cGoods.Add(CalrenorOther.GetIntArrayValue((Array)invoiceRows[iy], 2));
                iy++;
            }

            iy = 0;
            foreach (object[] wordZ in rejectRows)
            {
                int i = CalrenorOther.GetIntArrayValue((Array)rejectRows[iy], 2);
                // A good that was only rejected is appended with a negated amount, keeping its
                // name and id.
                if (!cGoods.Contains(i))
                {
                    double d = (-CalrenorOther.GetDoubleArrayValue((Array)rejectRows[iy], 0));
                    invoiceRows.Add(new object[] { d, wordZ[1], wordZ[2] });
                }
                else
                {
                    // Otherwise the matching invoice row's amount is replaced in place by invoice
                    // minus reject, so the list keeps its size.
                    int ixy = 0;
                    foreach (object[] word in invoiceRows)
                    {
                        if (CalrenorOther.GetIntArrayValue((Array)invoiceRows[ixy], 2) == i)
                        {
                            double d = CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[ixy], 0) - CalrenorOther.GetDoubleArrayValue((Array)rejectRows[iy], 0);
                            word[0] = d;
                        }

                        ixy++;
                    }
                }

                iy++;
            }

            // After netting and appending, rows may no longer be in descending order, so the kept
            // rows are the first by position, not by value.
            int index = invoiceRows.Count >= 8 ? 5 : invoiceRows.Count;
            for (int i = 0; i < invoiceRows.Count; i++)
            {
                if (i < index)
                {
                    amountGood[i] = CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[i], 0);
                    goodTitle[i] = CalrenorOther.GetStringArrayValue((Array)invoiceRows[i], 1);
                    lst.Add(new object[] { amountGood[i], goodTitle[i] });
                }
                else
                {
                    sum = sum + CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[i], 0);
                }
            }
            amountGood[index] = sum;
            goodTitle[index] = ("ساير").Translate();
            lst.Add(new object[] { amountGood[index], goodTitle[index] });
            return lst;
        }

        /// <summary>
        /// Returns rows of {aggregate, good name, good id}, one per good, with the largest
        /// aggregate first because the order clause repeats the select expression.
        /// </summary>
        private static IList GetListGood(string condition, string selectStr, DBSession dbs)
        {
            return dbs.GetList(" select " + selectStr + ", good.Name,good.id " +
                               " from CSaleDocItem i " + 
                                 " left join i.Good good " + 
                                 " left join i.SaleDoc saleDoc " + 
                                 " left join saleDoc.Customer customer " + 
                                 (CSaleMgr.UseSaleAgent ? " left join saleDoc.Agent agent " : "") + 
                                 " left join saleDoc.GenericDoc genericDoc " +
                               " where " + condition + " group by good.id,good.Name " +
                               " order by " + selectStr + " desc ");
        }

        #endregion

        #region GetSaleByCustomer

        /// <summary>
        /// Same flow as GetSaleByGood, keyed on customers: per selected customer node, or the top
        /// customers plus a remainder when the customer condition yields no nodes. Returns null
        /// when no customer condition is given.
        /// </summary>
        public static CChartReport GetSaleByCustomer(ViewModel param, DBSession dbs)
        {
            ViewModel vmReport = (ViewModel)param["report"];
            string reportTitle = Convert.ToString(vmReport["title"]);
            string xCriteria = Convert.ToString(vmReport["type"]);
            string xCondition = "";

            string chartType = Convert.ToString(vmReport["chartType"]);
            string chartAccording = Convert.ToString(vmReport["chartAccording"]);
            string xSelectStr = chartAccording == "Amount" ? (" Sum(i.PureAmount-i.DiscountAmount)" +
            "+ Sum(Case saleDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount, 0.0) + IsNull(i.TollAmount, 0.0) End) ")
            : (" Sum(i.Qty) ");
            if (vmReport["customerCondition"] == null)
                return null;
            IList<IPersonNode> cCustomers =
            CPersonMgr.GetFactory<ICustomer>().GetTreeList((string)vmReport["customerCondition"], true);

            // Bar charts use one series; pie charts use one slot per selected customer, or eight
            // to match the initializer arrays.
            int Count = chartType == "Bar" ? 1 : (cCustomers.Count != 0 ? cCustomers.Count : 8);
            CChartReport chart = new CChartReport(reportTitle, Count);
            chart.Comments = (string)vmReport["conditionTitle"];
            chart.YTitle = chartAccording == "Amount" ? ("مبلغ فروش").Translate() : "تعداد كالا".Translate();
            chart.XTitle = ("مشتريان").Translate();
            chart.HasCompare = false;
            chart.ShowLegened = chartType == "Bar" ? false : true;
            chart.eReportType = chartType == "Bar" ? CChartReport.EReportType.Bar : CChartReport.EReportType.Pie;
            chart.ShowSeriesLabels = chartType == "Bar" ? false : true;
            string xToDasboard = Convert.ToString(vmReport["ISDashBoard"]);
            chart.SetAsDashborad = xToDasboard == "true" ? true : false;
            int xCount = Convert.ToInt32(vmReport["DashBoardItemCount"]);
            chart.DashboardItemCount = xCount;
            CChartData chartData = new CChartData();

            xCondition = (string)vmReport["condition"];
            xCondition = Condition.Merge(xCondition, Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"), true);
            if (xCriteria == "Sale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'Invoice' ", true);
            }
            else if (xCriteria == "RejectSale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
            }

            // The helpers allocate the eight-slot customer arrays before this loop indexes them.
            if (cCustomers.Count <= 0)
            {
                IList y = new ArrayList();
                if (xCriteria == "PureSale")
                {
                    y = GetInitializeCustomerPure(xSelectStr, xCondition, dbs);
                }
                else
                {
                    y = GetInitializeCustomer(xSelectStr, xCondition, dbs);
                }
                for (int i = 0; i < y.Count; i++)
                {
                    amountCustomer[i] = CalrenorOther.GetDoubleArrayValue((Array)y[i], 0);
                    customerTitle[i] = CalrenorOther.GetStringArrayValue((Array)y[i], 1);
                    double[] xx = new double[1];
                    xx[0] = amountCustomer[i];
                    chartData.AddItem(TrimTo(customerTitle[i]), (double[])xx);
                }
            }
            else
            {
                int i = 0;
                // Sized to the selected customers; each name is trimmed to at most 30 characters
                // before the ellipsis.
                customerTitle = new string[cCustomers.Count];
                foreach (ITreeNode cCustomer in cCustomers)
                {
                    amountCustomer = new double[1];
                    customerTitle[i] = TrimTo(cCustomer.Name);
                    // Limits customer.id to this customer node's tree condition.
                    string xCustomerCondition = Condition.Merge(xCondition, cCustomer.GetTreeCondition(Solvorio.Common.ETreePart.SELF, "customer.id", true), true);

                    if (xCriteria == "PureSale")
                    {
                        amountCustomerRej = new double[1];
                        string xTypeCondition = Condition.Merge(xCustomerCondition, " genericDoc.DocType = 'Invoice' ", true);
                        string xRejCondition = Condition.Merge(xCustomerCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
                        amountCustomer[0] = GetResultCustomer(xSelectStr, "", xTypeCondition, dbs);
                        amountCustomerRej[0] = GetResultCustomer(xSelectStr, "", xRejCondition, dbs);
                        amountCustomer[0] = (amountCustomer[0] - amountCustomerRej[0]);
                    }
                    else
                    {
                        amountCustomer[0] = GetResultCustomer(xSelectStr, "", xCustomerCondition, dbs);
                    }

                    chartData.AddItem(TrimTo(cCustomer.Name), amountCustomer);

                    ++i;
                }
            }
            chart.AddChartData(chartData);
            chart.ValueTitles = customerTitle;
            return chart;
        }

        /// <summary>
        /// Same single-aggregate lookup as GetResultGood; the select text starts with a space, so
        /// it joins " select" without running together.
        /// </summary>
        private static double GetResultCustomer(string xSelectStr, string Date, string condition, DBSession dbs)
        {
            double result = 0;

            IList list;
            string Hql = " select" + xSelectStr + 
                         " from CSaleDocItem i " + 
                                 " left join i.Good good " + 
                                 " left join i.SaleDoc saleDoc " + 
                                 " left join saleDoc.Customer customer " + 
                                 (CSaleMgr.UseSaleAgent ? " left join saleDoc.Agent agent " : "") + 
                                 " left join saleDoc.GenericDoc genericDoc " +
                         " where " + condition;
            list = dbs.GetList(Hql);

            if (list.Count != 0)
            {
                if (list[0] != null)
                {
                    result = double.Parse(list[0].ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Top-five-plus-remainder list of customers, with the same cut rule and remainder slot as
        /// GetInitializeGood.
        /// </summary>
        private static IList GetInitializeCustomer(string xSelectStr, string condition, DBSession dbs)
        {
            List<object[]> lst = new List<object[]>();
            double sum = 0;
            amountCustomer = new double[8];
            customerTitle = new string[8];
            IList y = GetListCustomer(xSelectStr, condition, dbs);
            int index = y.Count >= 8 ? 5 : y.Count;
            for (int i = 0; i < y.Count; i++)
            {
                if (i < index)
                {
                    amountCustomer[i] = CalrenorOther.GetDoubleArrayValue((Array)y[i], 0);
                    customerTitle[i] = CalrenorOther.GetStringArrayValue((Array)y[i], 1);
                    lst.Add(new object[] { amountCustomer[i], customerTitle[i] });
                }
                else
                {
                    sum = sum + CalrenorOther.GetDoubleArrayValue((Array)y[i], 0);
                }
            }
            amountCustomer[index] = sum;
            customerTitle[index] = ("ساير").Translate();
            lst.Add(new object[] { amountCustomer[index], customerTitle[index] });
            return lst;
        }

        /// <summary>
        /// Nets each customer's invoices against its rejects, as GetInitializeGoodPure does for
        /// goods, then applies the same top-five cut.
        /// </summary>
        private static IList GetInitializeCustomerPure(string xSelectStr, string condition, DBSession dbs)
        {
            List<object[]> lst = new List<object[]>();
            double sum = 0;
            amountCustomer = new double[8];
            customerTitle = new string[8];
            string xTypeCondition = Condition.Merge(condition, " genericDoc.DocType = 'Invoice' ", true);
            string xRejCondition = Condition.Merge(condition, " genericDoc.DocType = 'RejectInvoice' ", true);
            IList invoiceRows = GetListCustomer(xSelectStr, xTypeCondition, dbs);
            IList rejectRows = GetListCustomer(xSelectStr, xRejCondition, dbs);

            IList cCustomers = new List<object>();
            int iy = 0;
            foreach (object word in invoiceRows)
            {
                object[] x = (object[])word;
                cCustomers.Add(CalrenorOther.GetIntArrayValue((Array)invoiceRows[iy], 2));
                iy++;
            }

            iy = 0;
            foreach (object[] wordZ in rejectRows)
            {
                int i = CalrenorOther.GetIntArrayValue((Array)rejectRows[iy], 2);
                // A customer with only rejects is appended with a negative amount.
                if (!cCustomers.Contains(i))
                {
                    double d = (-CalrenorOther.GetDoubleArrayValue((Array)rejectRows[iy], 0));
                    invoiceRows.Add(new object[] { d, wordZ[1], wordZ[2] });
                }
                else
                {
                    int ixy = 0;
                    foreach (object[] word in invoiceRows)
                    {
                        if (CalrenorOther.GetIntArrayValue((Array)invoiceRows[ixy], 2) == i)
                        {
                            double d = CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[ixy], 0) - CalrenorOther.GetDoubleArrayValue((Array)rejectRows[iy], 0);
                            word[0] = d;
                        }
                        ixy++;
                    }
                }

                iy++;
            }

            // Rows appended for rejects sit at the end, so they fall into the remainder when eight
            // or more rows exist.
            int index = invoiceRows.Count >= 8 ? 5 : invoiceRows.Count;
            for (int i = 0; i < invoiceRows.Count; i++)
            {
                if (i < index)
                {
                    amountCustomer[i] = CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[i], 0);
                    customerTitle[i] = CalrenorOther.GetStringArrayValue((Array)invoiceRows[i], 1);
                    lst.Add(new object[] { amountCustomer[i], customerTitle[i] });
                }
                else
                {
                    sum = sum + CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[i], 0);
                }
            }
            amountCustomer[index] = sum;
            customerTitle[index] = ("ساير").Translate();
            lst.Add(new object[] { amountCustomer[index], customerTitle[index] });
            return lst;
        }

        /// <summary>
        /// Rows are {aggregate, customer name, customer id}; "order by 1" sorts on the first
        /// column, the aggregate, largest first.
        /// </summary>
        private static IList GetListCustomer(string xSelectStr, string condition, DBSession dbs)
        {
            return dbs.GetList(" select " + xSelectStr + ", customer.Name,customer.id" +
                               " from CSaleDocItem i " + 
                                 " left join i.Good good " + 
                                 " left join i.SaleDoc saleDoc " + 
                                 " left join saleDoc.Customer customer " + 
                                 (CSaleMgr.UseSaleAgent ? " left join saleDoc.Agent agent " : "") + 
                                 " left join saleDoc.GenericDoc genericDoc " +
                               " where " + condition + " group by customer.id,customer.Name " +
                               " order by 1 desc ");
        }

        #endregion

        #region GetSaleByAgent

        /// <summary>
        /// Chart of sales per sale agent; it writes the customer arrays (customerTitle,
        /// amountCustomer) as its working and title storage. Returns null when no agent condition
        /// is given.
        /// </summary>
        public static CChartReport GetSaleByAgent(ViewModel param, DBSession dbs)
        {
            ViewModel vmReport = (ViewModel)param["report"];
            string reportTitle = Convert.ToString(vmReport["title"]);
            string xCriteria = Convert.ToString(vmReport["type"]);
            string xCondition = "";

            string chartType = Convert.ToString(vmReport["chartType"]);
            string chartAccording = Convert.ToString(vmReport["chartAccording"]);
            string xSelectStr = chartAccording == "Amount" ? (" Sum(i.PureAmount-i.DiscountAmount)" +
            "+ Sum(Case saleDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount, 0.0) + IsNull(i.TollAmount, 0.0) End) ")
            : (" Sum(i.Qty) ");
            if (vmReport["agentCondition"] == null)
                return null;
            IList<IPersonNode> cAgents =
            CPersonMgr.GetFactory<ISaleAgent>().GetTreeList((string)vmReport["agentCondition"], true);

            int Count = chartType == "Bar" ? 1 : (cAgents.Count != 0 ? cAgents.Count : 8);
            CChartReport chart = new CChartReport(reportTitle, Count);
            chart.Comments = (string)vmReport["conditionTitle"];
            chart.YTitle = chartAccording == "Amount" ? ("مبلغ فروش").Translate() : "تعداد كالا".Translate();
            chart.XTitle = "عوامل فروش";
            chart.HasCompare = false;
            chart.ShowLegened = chartType == "Bar" ? false : true;
            chart.eReportType = chartType == "Bar" ? CChartReport.EReportType.Bar : CChartReport.EReportType.Pie;
            chart.ShowSeriesLabels = chartType == "Bar" ? false : true;
            string xToDasboard = Convert.ToString(vmReport["ISDashBoard"]);
            chart.SetAsDashborad = xToDasboard == "true" ? true : false;
            int xCount = Convert.ToInt32(vmReport["DashBoardItemCount"]);
            chart.DashboardItemCount = xCount;
            CChartData chartData = new CChartData();

            xCondition = (string)vmReport["condition"];
            xCondition = Condition.Merge(xCondition, Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("genericDoc.DocKind"), true);
            if (xCriteria == "Sale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'Invoice' ", true);
            }
            else if (xCriteria == "RejectSale")
            {
                xCondition = Condition.Merge(xCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
            }

            if (cAgents.Count <= 0)
            {
                // The non-pure helper fills no fields, so titles and amounts are rebuilt from the
                // returned list right after it.
                IList y = xCriteria == "PureSale"
                    ? GetInitializeAgentPure(xSelectStr, xCondition, dbs)
                    : GetInitializeAgent(xSelectStr, xCondition, dbs);

                foreach (var item in y.OfType<object[]>())
                {
                    // Each entry is {boxed double, string}, so the direct cast unboxes the amount.
                    chartData.AddItem(TrimTo(item[1] as string), new double[] { (double)item[0] });
                }
                // Replaces whatever the pure helper left in the shared arrays, so the value titles
                // always match the returned list.
                customerTitle = y.OfType<object[]>().Select(x => x[1] as string).ToArray();
                amountCustomer = y.OfType<object[]>().Select(x => (double)x[0]).ToArray();
            }
            else
            {
                int i = 0;
                customerTitle = new string[cAgents.Count];
                foreach (ITreeNode cAgent in cAgents)
                {
                    amountCustomer = new double[1];
                    customerTitle[i] = TrimTo(cAgent.Name);
                    // Limits agent.id to this agent node's tree condition.
                    string xAgentCondition = Condition.Merge(xCondition, cAgent.GetTreeCondition(Solvorio.Common.ETreePart.SELF, "agent.id", true), true);

                    if (xCriteria == "PureSale")
                    {
                        amountCustomerRej = new double[1];
                        string xTypeCondition = Condition.Merge(xAgentCondition, " genericDoc.DocType = 'Invoice' ", true);
                        string xRejCondition = Condition.Merge(xAgentCondition, " genericDoc.DocType = 'RejectInvoice' ", true);
                        amountCustomer[0] = GetResultAgent(xSelectStr, "", xTypeCondition, dbs);
                        amountCustomerRej[0] = GetResultAgent(xSelectStr, "", xRejCondition, dbs);
                        amountCustomer[0] = (amountCustomer[0] - amountCustomerRej[0]);
                    }
                    else
                    {
                        amountCustomer[0] = GetResultAgent(xSelectStr, "", xAgentCondition, dbs);
                    }

                    chartData.AddItem(TrimTo(cAgent.Name), amountCustomer);
                    ++i;
                }
            }
            chart.AddChartData(chartData);
            chart.ValueTitles = customerTitle;
            return chart;
        }

        /// <summary>
        /// Single aggregate per condition, like GetResultGood; the agent alias exists only when
        /// CSaleMgr.UseSaleAgent adds its join, and this query has no customer join.
        /// </summary>
        private static double GetResultAgent(string xSelectStr, string Date, string condition, DBSession dbs)
        {
            double result = 0;

            IList list;
            string Hql = " select " + xSelectStr + 
                         " from CSaleDocItem i " + 
                         " left join i.Good good " + 
                         " left join i.SaleDoc saleDoc " + 
                         (CSaleMgr.UseSaleAgent ? " left join saleDoc.Agent agent " : "") + 
                         " left join saleDoc.GenericDoc genericDoc " +
                         " where " + condition;
            list = dbs.GetList(Hql);

            if (list.Count != 0)
            {
                if (list[0] != null)
                {
                    result = double.Parse(list[0].ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps up to eight rows. Every row after the eighth is added into the eighth entry, which
        /// is then relabeled as the remainder. For example, 10 rows give rows 0 to 6 individually
        /// and an eighth entry of rows 7+8+9. Eight rows or fewer give no remainder entry, and an
        /// empty result gives an empty list.
        /// </summary>
        private static IList GetInitializeAgent(string xSelectStr, string condition, DBSession dbs)
        {
            List<object[]> lst = new List<object[]>();
            IList y = GetListAgent(xSelectStr, condition, dbs);

            int fillCount = Math.Min(8, y.Count);
            for (int i = 0; i < y.Count; i++)
            {
                if (i < fillCount)
                {
                    lst.Add(new object[] 
                    { 
                        CalrenorOther.GetDoubleArrayValue((Array)y[i], 0), 
                        CalrenorOther.GetStringArrayValue((Array)y[i], 1) 
                    });
                }
                else
                {
                    // The eighth entry already holds its own row's amount, so the remainder
                    // includes it.
                    double sum = (double)lst[fillCount-1][0] + CalrenorOther.GetDoubleArrayValue((Array)y[i], 0);
                    lst[fillCount - 1][0] = sum;
                    lst[fillCount - 1][1] = "ساير".Translate();
                }
            }
            return lst;
        }

        /// <summary>
        /// Nets invoices against rejects per agent and applies the top-five-plus-remainder cut; the
        /// shared customer arrays it fills are rebuilt by the caller afterwards.
        /// </summary>
        private static IList GetInitializeAgentPure(string xSelectStr, string condition, DBSession dbs)
        {
            List<object[]> lst = new List<object[]>();
            double sum = 0;
            amountCustomer = new double[8];
            customerTitle = new string[8];
            string xTypeCondition = Condition.Merge(condition, " genericDoc.DocType = 'Invoice' ", true);
            string xRejCondition = Condition.Merge(condition, " genericDoc.DocType = 'RejectInvoice' ", true);
            IList invoiceRows = GetListAgent(xSelectStr, xTypeCondition, dbs);
            IList rejectRows = GetListAgent(xSelectStr, xRejCondition, dbs);

            IList cAgents = new List<object>();
            int iy = 0;
            foreach (object word in invoiceRows)
            {
                object[] x = (object[])word;
                cAgents.Add(CalrenorOther.GetIntArrayValue((Array)invoiceRows[iy], 2));
                iy++;
            }

            iy = 0;
            foreach (object[] wordZ in rejectRows)
            {
                int i = CalrenorOther.GetIntArrayValue((Array)rejectRows[iy], 2);
                // An agent with only rejects is appended with a negated amount.
                if (!cAgents.Contains(i))
                {
                    double d = (-CalrenorOther.GetDoubleArrayValue((Array)rejectRows[iy], 0));
                    invoiceRows.Add(new object[] { d, wordZ[1], wordZ[2] });
                }
                else
                {
                    int ixy = 0;
                    foreach (object[] word in invoiceRows)
                    {
                        if (CalrenorOther.GetIntArrayValue((Array)invoiceRows[ixy], 2) == i)
                        {
                            double d = CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[ixy], 0) - CalrenorOther.GetDoubleArrayValue((Array)rejectRows[iy], 0);
                            word[0] = d;
                        }
                        ixy++;
                    }
                }

                iy++;
            }

            // The cut is 5 for eight or more rows, otherwise the row count, so the remainder slot
            // fits in the eight-slot arrays.
            int index = invoiceRows.Count >= 8 ? 5 : invoiceRows.Count;
            for (int i = 0; i < invoiceRows.Count; i++)
            {
                if (i < index)
                {
                    amountCustomer[i] = CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[i], 0);
                    customerTitle[i] = CalrenorOther.GetStringArrayValue((Array)invoiceRows[i], 1);
                    lst.Add(new object[] { amountCustomer[i], customerTitle[i] });
                }
                else
                {
                    sum = sum + CalrenorOther.GetDoubleArrayValue((Array)invoiceRows[i], 0);
                }
            }
            amountCustomer[index] = sum;
            customerTitle[index] = "ساير".Translate();
            lst.Add(new object[] { amountCustomer[index], customerTitle[index] });
            return lst;
        }

        /// <summary>
        /// Returns rows of {aggregate, agent name, agent id}, largest first, one per agent.
        /// </summary>
        private static IList GetListAgent(string xSelectStr, string condition, DBSession dbs)
        {
            // Drops items whose document has no agent, since a null agent ID is turned into 0 and
            // excluded.
            condition = Condition.Merge(condition, Solvorio.Common.Condition.MakeNumericNotEqual("isnull(agent.ID,0)", 0, false), true);
            return dbs.GetList(" select " + xSelectStr + ", agent.Name, agent.ID " +
                                 " from CSaleDocItem i " + 
                                 " left join i.Good good " + 
                                 " left join i.SaleDoc saleDoc " + 
                                 (CSaleMgr.UseSaleAgent ? " left join saleDoc.Agent agent " : "") + 
                                 " left join saleDoc.GenericDoc genericDoc " +
                               " where " + condition + " group by agent.id, agent.Name " +
                               " order by 1 desc ");
        }

        #endregion

        /// <summary>
        /// Trims whitespace, then shortens text longer than 30 characters by putting "..." before
        /// its first 30 characters. For example, a 35-character name becomes 33 characters. Trim
        /// throws on null input.
        /// </summary>
        public static string TrimTo(string str)
        {
            var maxLen = 30;
            str = str.Trim();
            if (str.Length <= maxLen)
                return str;
            return "..." + str.Substring(0, maxLen);
        }
    }
}
