/*
 * Builds chart reports of ledger item totals from the nested "report" settings of a request. Both
 * methods pick a sum expression for the requested type: debit, credit, or a running
 * debit-minus-credit or credit-minus-debit balance. They then open a database session, query
 * CGenLdItem rows joined to their GenericDoc, and fill one CChartData whose labels are periods and
 * whose values are series. The session is closed in finally, including on early returns.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Book
{
    public static class CBookChart
    {
        /// <summary>
        /// Charts one series over consecutive periods between fromDate and toDate, using a single
        /// query that returns one summed column per period.
        /// </summary>
        public static CChartReport GetAccountDurationsChartReport(ViewModel param)
        {
            var inParam = (ViewModel)param["report"];
            var type = Convert.ToString(inParam["type"]);

            // The dashboard flag is set only when ISDashBoard converts to exactly the lowercase
            // string "true".
            var report = new CChartReport(Convert.ToString(inParam["title"]))
            {
                Comments = inParam["conditionTitle"] as string,
                SetAsDashborad =
                Convert.ToString(inParam["ISDashBoard"]) == "true" ? true
               : false,
                DashboardItemCount = Convert.ToInt32(inParam["DashBoardItemCount"])
            };

            var chartData = new CChartData();




            var condition = inParam["condition"] as string;
            var fromDate = (string)inParam["fromDate"];
            var toDate = (string)inParam["toDate"];
            var duration = (EDateDuration)inParam["duration"];
            var remainAccountTemplate = false;
            // This is the default for any type not matched below, including "Debit": the debit
            // total of items dated inside each period, where {1} and {2} are that period's start
            // and end.
            var colTemplate = "sum(case when {0}.ItemDate between '{1}' and '{2}' then {0}.Debit else 0 end)";

            switch (type)
            {
                case "Credit":
                    colTemplate =
                    "sum(case when {0}.ItemDate between '{1}' and '{2}' then {0}.Credit else 0 end)";
                    break;
                // The remain types ignore the period start and sum everything up to the period
                // end, which gives a running balance at the close of each period.
                case "RemainDebit":
                    colTemplate =
                        "sum(case when {0}.ItemDate <= '{2}' then {0}.Debit - {0}.Credit else 0 end)";
                    remainAccountTemplate = true;
                    break;
                case "RemainCredit":
                    colTemplate =
                        "sum(case when {0}.ItemDate <= '{2}' then {0}.Credit - {0}.Debit else 0 end)";
                    remainAccountTemplate = true;
                    break;
            }

            var session = new DBSession(true, true);
            try
            {
                var dateRanges = CalrenorDateTime.Range(fromDate, toDate, duration);
                // With no periods there are no columns to select, so the empty report is returned
                // before any query runs, and finally still closes the session.
                if (!dateRanges.Any())
                {
                    return report;
                }

                // Passing "{0}" as the first format argument keeps that placeholder in each column
                // for QueryParam to fill. For example, three periods give three sum(...) columns,
                // which are read back as retVals[0..2] in the same order as dateRanges.
                var columns = string.Join(", ", dateRanges.Select(x => string.Format(colTemplate, "{0}", x.Item1, x.Item2)));
                // For remain types the lower date bound is blank, so items dated before fromDate
                // still count toward the running balance; other types are limited to fromDate
                // through toDate.
                var fullCondition = Condition.Merge(condition, Condition.Make("{0}.ItemDate", remainAccountTemplate ? "" : fromDate, toDate), true);

                var retVals = CPersistable.Get<object[], CGenLdItem>(session, new QueryParam()
                {
                    Select = columns,
                    Join = "join {0}.GenericDoc gd",
                    Condition = fullCondition
                });
                var i = 0;
                foreach (var term in dateRanges)
                {
                    // Balances are floored at zero. For example, RemainDebit with debit 500 and
                    // credit 700 up to a period end gives -200, which is charted as 0.
                    double[] values =
                    {
                        !remainAccountTemplate ?
                        Convert.ToDouble(retVals[i]):
                        Math.Max(0, Convert.ToDouble(retVals[i]))
                    };
                    // Each point is labelled with the end date of its period.
                    chartData.AddItem(term.Item2, values);
                    i++;
                }


                // A single value title covers the whole requested range, matching the single
                // series.
                report.ValueTitles = new string[] { fromDate + "-" + toDate };
                report.AddChartData(chartData);
            }
            finally
            {
                session.Close();
            }
            return report;
        }


        /// <summary>
        /// Charts twelve months side by side for several fiscal years, one series per year, issuing
        /// a separate query for each month and year.
        /// </summary>
        public static CChartReport GetAccountMonthOfYearsChartReport(ViewModel param)
        {
            var inParam = (ViewModel)param["report"];
            var type = Convert.ToString(inParam["type"]);
            // seriesCount sizes each month's value array, so it must be at least the number of
            // fiscal years found; unused slots stay 0.
            var seriesCount = Convert.ToInt32(inParam["seriesCount"]);
            var report = new CChartReport(Convert.ToString(inParam["title"]), seriesCount)
            {
                Comments = inParam["conditionTitle"] as string,
                SetAsDashborad =
                Convert.ToString(inParam["ISDashBoard"]) == "true" ? true
               : false,
                DashboardItemCount = Convert.ToInt32(inParam["DashBoardItemCount"])
            };

            var chartData = new CChartData();


            var condition = inParam["condition"] as string;

            var fyear = (object[])inParam["fyear"];

            var remainAccountTemplate = false;
            // Here the remain templates subtract whole sums, and the running effect comes from the
            // blank lower date bound set further down.
            var colTemplate = "sum({0}.Debit)";

            switch (type)
            {
                case "Credit":
                    colTemplate = "sum({0}.Credit)";
                    break;
                case "RemainDebit":
                    colTemplate = "sum({0}.Debit) - sum({0}.Credit)";
                    remainAccountTemplate = true;
                    break;
                case "RemainCredit":
                    colTemplate = "sum({0}.Credit) - sum({0}.Debit)";
                    remainAccountTemplate = true;
                    break;
            }

            var session = new DBSession(true, true);
            try
            {
                // These are the start dates of the requested fiscal years, oldest first, and this
                // order fixes each year's value slot and its series title.
                var cfyearStartDateList = CPersistable.GetList<string, CFYear>(session, new QueryParam()
                {
                    Select = "{0}.StartDate",
                    Condition = Condition.MakeInNumeric("{0}", fyear.Cast<int>())
                    + " order by {0}.StartDate"
                });

                if (!cfyearStartDateList.Any())
                {
                    return report;
                }

                List<int> fyearlist = cfyearStartDateList.Select(x => CalrenorDateTime.ToYear(x)).ToList();
                // The latest year's start date sets the month sequence and the labels for every
                // series.
                var lastFyearStartDate = cfyearStartDateList.Last();

                for (var i = 0; i < 12; i++)
                {
                    var gridMonth = CalrenorDateTime.ToMonth(CalrenorDateTime.AddMonth(lastFyearStartDate, i));


                    double[] values = new double[seriesCount];
                    var j = 0;
                    foreach (var note in fyearlist)
                    {
                        // Builds the first day of the latest year's start month in year note, then
                        // moves i months on, so every year is compared at the same month position.
                        var queryDate = CalrenorDateTime.AddMonth(CalrenorDateTime.CorrectDate(
                            string.Format("{0}/{1}/01",
                                note,
                                CalrenorDateTime.ToMonth(lastFyearStartDate))), i);


                        // Non-remain types sum only that calendar month, while remain types
                        // include everything up to the month's last day.
                        var fullCondition = Condition.Merge(condition, Condition.Make("{0}.ItemDate", remainAccountTemplate ? "" : CalrenorDateTime.getFirstDayOfMonth(queryDate), CalrenorDateTime.getLastDayOfMonth(queryDate)), true);
                        var value = CPersistable.Get<double?, CGenLdItem>(session, new QueryParam()
                        {
                            Select = colTemplate,
                            Join = "join {0}.GenericDoc gd",
                            Condition = fullCondition
                        });
                        // A sum over no matching rows comes back null and is charted as 0.
                        var doubleValue = (value ?? 0);

                       // Negative running balances are shown as 0, the same as in the period
                       // chart.
                       if (remainAccountTemplate && doubleValue < 0)
                        {
                            doubleValue = 0;
                        }

                        values[j] = doubleValue;
                        j++;
                    }
                    chartData.AddItem(CalrenorDateTime.GetShamsiMonth(gridMonth), values);
                }

                // The titles follow the same year order as the value slots.
                report.ValueTitles = fyearlist.Select(x => x.ToString()).ToArray();
                report.AddChartData(chartData);
            }
            finally
            {
                session.Close();
            }
            return report;
        }
    }
}
