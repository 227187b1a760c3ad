/*
 * Builds payroll reports for CHumanMgr: a yearly grid with two values per month for each employee,
 * one employee's history over a range of wage documents for chosen base items, one employee's
 * history for a single base item, and a list of loan installments. RptAnnualData and
 * RptDetailsDebtData load rows with HQL. Their report methods use rows passed in, or call them
 * when none are passed, then add CReport2 columns whose field names must match properties of those
 * rows. The two history methods load CEmployeeCycle rows for the wage documents between two
 * bounds, limited by CEmployeeGroup.UserCondition, and throw when none are found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.Human
{
    /// <summary>
    /// مدیریت مشترک سیستم مرجع حقوق و دستمزد
    /// </summary>
    public partial class CHumanMgr : IMgr
    {
        /// <summary>
        /// Returns one row per employee for year xYear, built from cycles with HasTax = 1 in the
        /// user's employee groups. Each row holds the DMM and Maliat values for every Persian month
        /// plus yearly sums. A month with no cycle gives null, while the sums add only the cycles
        /// that exist. Example: cycles only in Farvardin (100/10) and Tir (200/20) give Mounth1 =
        /// 100, Mounth4 = 200, every other month null, TotalIncludeTax = 300 and TotalTax = 30.
        /// </summary>
        public IList RptAnnualData(int xYear)
        {
            // The year goes through Condition.MakeNumeric and is merged with the group filter. The
            // order by employee number carries into the grouped rows, because LINQ GroupBy yields
            // groups in order of each key's first appearance.
            IList<CEmployeeCycle> list =
                CPersistable.GetHqlList<CEmployeeCycle>(
                    "From CEmployeeCycle ec where " +
                    Condition.Merge(
                        Condition.MakeNumeric("ec.WageCycle.WageDoc.Year", xYear),
                        "ec.HasTax = 1", CEmployeeGroup.UserCondition("ec.WageCycle.EmployeeGroup"))
                    + @" 
                                                   order by ec.Employee.EmployeeNo");
            // The helper is refreshed before the two lookups. The ValueIndex results are positions
            // in each cycle's Values array, so every column below reads by position rather than by
            // name.
            CBaseItemHelper.Refresh();
            int DMMvi = CBaseItemHelper.GetItem("DMM", false).ValueIndex;
            int TAXvi = CBaseItemHelper.GetItem("Maliat", false).ValueIndex;
            // Cycles group on the Employee object, so two cycles share a row only when their
            // Employee values are equal. If an employee has two cycles in the same month,
            // FirstOrDefault shows only the first, but both count in the totals.
            var q = from c in list
                    group c by c.Employee into v
                    select new
                    {
                        // These property names, and the Mounth and Total names below, are the
                        // field names that RptAnnual binds its columns to. Renaming one here
                        // without renaming it there leaves that column empty.
                        v.First().EmployeeNo,
                        v.First().Employee.FullName,
                        Mounth1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Farvardin)?.Values[DMMvi]),
                        Mounth1_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Farvardin) ?.Values[TAXvi]),
                        Mounth2 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Ordibehesht)?.Values[DMMvi]),
                        Mounth2_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Ordibehesht) ?.Values[TAXvi]),
                        Mounth3 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Khordad)?.Values[DMMvi]),
                        Mounth3_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Khordad) ?.Values[TAXvi]),
                        Mounth4 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Tir)?.Values[DMMvi]),
                        Mounth4_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Tir) ?.Values[TAXvi]),
                        Mounth5 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Mordad)?.Values[DMMvi]),
                        Mounth5_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Mordad) ?.Values[TAXvi]),
                        Mounth6 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Shahrivar)?.Values[DMMvi]),
                        Mounth6_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Shahrivar) ?.Values[TAXvi]),
                        Mounth7 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Mehr)?.Values[DMMvi]),
                        Mounth7_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Mehr) ?.Values[TAXvi]),
                        Mounth8 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Aban)?.Values[DMMvi]),
                        Mounth8_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Aban) ?.Values[TAXvi]),
                        Mounth9 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Azar)?.Values[DMMvi]),
                        Mounth9_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Azar) ?.Values[TAXvi]),
                        Mounth10 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Dey)?.Values[DMMvi]),
                        Mounth10_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Dey) ?.Values[TAXvi]),
                        Mounth11 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Bahman)?.Values[DMMvi]),
                        Mounth11_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Bahman) ?.Values[TAXvi]),
                        Mounth12 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Esfand)?.Values[DMMvi]),
                        Mounth12_1 = (v.FirstOrDefault(m => m.WageCycle.DocMonth == EMonth.Esfand) ?.Values[TAXvi]),
                        TotalIncludeTax = v.Sum(t=>t.Values[DMMvi]),
                        TotalTax = v.Sum(t=>t.Values[TAXvi]),
                    };
            if (q is null)
                return null;
            // ToList runs the deferred grouping once here, so the report binds to a materialized
            // list and not to a query that would run again on each pass.
            return q.ToList();
        }

        /// <summary>
        /// Lays out the annual report over xData. A null or empty xData is replaced by a fresh
        /// query for xYear, so an empty list passed in still produces data and not an empty report.
        /// </summary>
        public CReport2 RptAnnual(int xYear, IList xData = null)
        {
            if ((xData == null || xData.Count == 0))
                xData = RptAnnualData(xYear);
            CReport2 rpt = new CReport2();
            rpt.SetHeaderFont(FontSize.Normal);
            rpt.SetBodyFont(FontSize.VerySmall);
            // Landscape is set because the report has 29 columns: row number, code, name, 24
            // monthly columns and two totals.
            rpt.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            rpt.ReportTitle = "گزارش كنترلي ساليانه ماليات حقوق " + xYear;
            rpt.AddColumn(EReportCellType.Number, "", "رديف", 7, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Number, "", "كد پرسنلي", 12, false, "EmployeeNo", ContentAlignment.TopRight, false, false, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Text, "", "نام و نام خانوادگي", 30, true, "FullName", ContentAlignment.TopRight, false, false, EAggType.Avr);
            // Headers GetShamsiMonth(1) to (12) must follow the same order as EMonth Farvardin to
            // Esfand in RptAnnualData. Each income column is followed by its tax column.
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(1), 18, false, "Mounth1", ContentAlignment.TopRight, false, true, EAggType.Avr);
            // Tax columns pass an extra 2 that income columns omit. It sits in the same argument
            // slot that RptEmployeeHistoryAsync fills with mergeIndex.
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth1_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(2), 18, false, "Mounth2", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth2_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(3), 18, false, "Mounth3", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth3_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(4), 18, false, "Mounth4", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth4_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(5), 18, false, "Mounth5", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth5_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(6), 18, false, "Mounth6", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth6_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(7), 18, false, "Mounth7", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth7_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(8), 18, false, "Mounth8", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth8_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(9), 18, false, "Mounth9", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth9_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(10), 18, false, "Mounth10", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth10_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(11), 18, false, "Mounth11", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth11_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "درآمد " + CalrenorDateTime.GetShamsiMonth(12), 18, false, "Mounth12", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "ماليات", 18, false, "Mounth12_1", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            // The total columns are wider (21 against 18) to fit yearly sums.
            rpt.AddColumn(EReportCellType.Money, "", "جمع درآمد", 21, false, "TotalIncludeTax", ContentAlignment.TopRight, false, true, EAggType.Avr);
            rpt.AddColumn(EReportCellType.Money, "", "جمع ماليات", 21, false, "TotalTax", ContentAlignment.TopRight, false, true, 2, EAggType.Avr);
            // The data source is attached after all columns are defined.
            rpt.DataSource = xData;
            return rpt;
        }

        /// <summary>
        /// Builds one employee's wage history between two wage documents. It loads the cycles,
        /// orders the chosen items around the fixed total items, optionally drops items that are
        /// zero throughout, checks the column limit, and then adds one expression column per item.
        /// </summary>
        public async Task<CReport2> RptEmployeeHistoryAsync(
            CEmployee employee,
            CWageDoc startWageDoc, CWageDoc endWageDoc,
            IList<CBaseItem> baseItems, bool nonZeroOnly,
            bool showEmployeeGroup)
        {
            // A null employee stops the method before any query runs.
            if (employee is null)
                throw new Exception("پرسنل انتخاب نشده است.");

            // Turns the start and end documents into a list of wage document IDs, which the IN
            // condition on alias wd uses.
            IList<int> docIds =
                await CWageDoc.GetWageDocIdsBetweenAsync(startWageDoc, endWageDoc);

            // The aliases emp, wd and eg must match the aliases GetListAsync uses. The sort by
            // year and month lists rows in time order.
            IList<CEmployeeCycle> list = await CEmployeeCycle.GetListAsync(
                 Condition.Merge(
                        Condition.MakeNumeric("emp.EmployeeNo", employee.EmployeeNo),
                        Condition.MakeInNumeric("wd", docIds),
                        CEmployeeGroup.UserCondition("eg")),
                 "emp.EmployeeNo, wd.Year, wd.Month", true, true);
            if (list.Count == 0)
                throw new Exception("موردي يافت نشد");
            // Column order is income items, JmM, outcome items, JmA, JmK, other items, then JmP.
            // Any selected item whose BillDisplay is not Income, Outcome or Other gets no column.
            List<CBaseItem> items = new List<CBaseItem>();
            items.AddRange(baseItems.Where(x => x.BillDisplay == EBillDisplay.Income));
            items.Add(CBaseItemHelper.GetItem("JmM"));
            items.AddRange(baseItems.Where(x => x.BillDisplay == EBillDisplay.Outcome));
            items.Add(CBaseItemHelper.GetItem("JmA"));
            items.Add(CBaseItemHelper.GetItem("JmK"));
            items.AddRange(baseItems.Where(x => x.BillDisplay == EBillDisplay.Other));
            items.Add(CBaseItemHelper.GetItem("JmP"));

            // Keeps an item only if at least one cycle has a nonzero value at its index. The fixed
            // JmM, JmA, JmK and JmP items are tested the same way. Example: three income items
            // where only one ever has a value leave one income column.
            if (nonZeroOnly)
            {
                CBaseItem[] criArr = items.ToArray();
                items.Clear();
                foreach (CBaseItem bi in criArr)
                {
                    bool one = false;
                    foreach (CEmployeeCycle c in list)
                    {
                        if (c.Values[bi.ValueIndex] != 0)
                        {
                            one = true;
                            break;
                        }
                    }
                    if (one)
                        items.Add(bi);
                }
            }
            // The 26-item limit is checked after filtering, so a larger selection can still pass
            // when nonZeroOnly removes enough items.
            if (items.Count > 26)
                throw new Exception("تعداد آيتمها بيش از اندازه عرض گزارش است" +
                    Environment.NewLine + "حداكثر 26 آيتم حقوقي مجاز است");
            CReport2 report = new CReport2("WageReports");
            // More than 10 item columns switch the page to landscape. Up to 10 stay in the default
            // orientation.
            if (items.Count > 10)
                report.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            report.SetHeaderFont(FontSize.Small);
            report.SetBodyFont(FontSize.Small);
            report.ReportTitle = "گزارش سابقه حقوق پرسنل";
            // Concatenating onto a null string yields just the appended text, so header starts
            // empty in effect. SmallTitle is read from both bounds.
            string header = null;
            header += employee is null ? "" : " كد پرسنلي: " + employee.EmployeeNoName;
            header += " از : " + startWageDoc.SmallTitle;
            header += " تا : " + endWageDoc.SmallTitle;
            report.AddText("pageHeader", EReportCellType.Text,
                header, 0, 1, report.PageWidth,
                ETextAnchor.Center, ContentAlignment.TopCenter);
            report.AddColumn(EReportCellType.Number, "", "رديف", 8,
                false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avr);
            // The group column comes before the month column only when asked for, which shifts
            // every later column by one.
            if (showEmployeeGroup)
                report.AddColumn(EReportCellType.Text, "", "گروه", 25, true, "EmployeeGroupTitle",
                    ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "ماه حقوقي", 25, true, "WageDocTitle",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            // Over 16 items, mergeIndex alternates 1, 2, 1 across columns, but it returns to 1 on
            // jmm, jmk or jmp and on the column right after one. Example with 20 items a, b, jmm,
            // c, d gives 1, 2, 1, 1, 2. With 16 or fewer items every column gets 1. jma is not in
            // the list, so JmA alternates like an ordinary item.
            int mergeIndex = 0;
            string prevVarName = "";
            List<string> importantVarNames = new List<string>() { "jmm", "jmk", "jmp" };
            for (int i = 0; i < items.Count; i++)
            {
                CBaseItem bi = items[i];
                // The names are compared in lower case, so JmM matches the entry jmm.
                string varName = bi.VarName.ToLower();
                if (items.Count > 16 && !importantVarNames.Contains(varName) && !importantVarNames.Contains(prevVarName))
                    mergeIndex = mergeIndex == 1 ? 2 : 1;
                else
                    mergeIndex = 1;
                prevVarName = varName;
                // The report evaluates GetValue with the item's VarName for each cycle row.
                // bi.HasSum is passed in both flag slots.
                string expression = "GetValue(" + bi.VarName + ")";
                int colNo = report.AddColumn(EReportCellType.Expression, "", bi.Title, 16, false, expression,
                     ContentAlignment.TopRight, bi.HasSum, bi.HasSum, mergeIndex, EAggType.Avr);
                if (bi != null)
                {
                    // For HM and DHM items the column total is replaced by a sum computed here
                    // over every cycle and formatted by GetDisplayValue, so the report does not
                    // sum those cells itself. The index comes from GetIndex(VarName) and not from
                    // bi.ValueIndex.
                    if ((bi.ItemType == EItemType.HM) || (bi.ItemType == EItemType.DHM))
                    {
                        double sumVal = 0;
                        foreach (CEmployeeCycle c in list)
                            sumVal += c.Values[CBaseItemHelper.GetIndex(bi.VarName)];
                        report.Columns[colNo].TotalSumExpression = CEmployeeCycle.GetDisplayValue(bi, sumVal).ToString();
                    }
                }
            }
            // The cycles themselves are the rows, so WageDocTitle, EmployeeGroupTitle and the
            // GetValue expressions are all read from CEmployeeCycle.
            report.DataSource = list;
            return report;
        }
        /// <summary>
        /// Shows one base item's value month by month for one employee between two wage documents.
        /// It first checks that both an employee and an item were chosen.
        /// </summary>
        public async Task<CReport2> RptEmployeeItemHistory(CBaseItem xBaseItem, CEmployeeNoName xEmployee,
            CWageDoc xStartWageDoc, CWageDoc xEndWageDoc)
        {
            string errMsg = "";
            if (xEmployee == null)
                errMsg += "پرسنل";
            // Builds one message naming every missing input. When both are missing, the two names
            // are joined by the conjunction before the common suffix.
            if (xBaseItem is null)
                errMsg += (CalrenorOther.Empty(errMsg) ? "" : " و ") + " آيتم پايه";
            if (!CalrenorOther.Empty(errMsg))
            {
                errMsg += " انتخاب نشده است";
                throw new Exception(errMsg);
            }

            IList<int> docIds =
                await CWageDoc.GetWageDocIdsBetweenAsync(xStartWageDoc, xEndWageDoc);

            IList<CEmployeeCycle> list =
                await CEmployeeCycle.GetListAsync(
                    Condition.Merge(
                        Condition.MakeNumeric("emp.EmployeeNo", xEmployee.EmployeeNo),
                        Condition.MakeInNumeric("wd", docIds),
                        CEmployeeGroup.UserCondition("eg")),
                    "emp.EmployeeNo, wd.Year, wd.Month", true, true);
            // An empty result throws, so callers never get a report with no rows.
            if (list is null || list.Count == 0)
                throw new Exception("موردي يافت نشد");
            CReport2 report = new CReport2("WageReports");
            report.SetHeaderFont(FontSize.Small);
            report.SetBodyFont(FontSize.Small);
            report.ReportTitle = "گزارش سابقه آيتم پرسنل";
            string header = "كد پرسنلي: " + xEmployee.EmployeeNoName + "   آيتم پايه: " + xBaseItem.Title;
            // Each bound appears in the header only when it is non-null.
            if (!(xStartWageDoc is null))
                header += "   از " + xStartWageDoc.SmallTitle;
            if (!(xEndWageDoc is null))
                header += " تا " + xEndWageDoc.SmallTitle;
            report.AddText("pageHeader", EReportCellType.Text,
                header, 0, 1, report.PageWidth,
                ETextAnchor.Center, ContentAlignment.TopCenter);
            report.AddColumn(EReportCellType.Number, "", "رديف", 8,
                false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "ماه حقوقي", 25, true, "WageDocTitle",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            // A single value column with mergeIndex 1. Its total is shown only when the item's
            // HasSum is set.
            int colNo = report.AddColumn(EReportCellType.Expression, "", "مقدار آيتم", 20, false, "GetValue(" + xBaseItem.VarName + ")",
                 ContentAlignment.TopRight, xBaseItem.HasSum, xBaseItem.HasSum, 1, EAggType.Avr);
            // Same total replacement as in RptEmployeeHistoryAsync: HM and DHM items get a
            // precomputed, formatted sum over all loaded cycles.
            if ((xBaseItem.ItemType == EItemType.HM) || (xBaseItem.ItemType == EItemType.DHM))
            {
                double sumVal = 0;
                foreach (CEmployeeCycle c in list)
                    sumVal += c.Values[CBaseItemHelper.GetIndex(xBaseItem.VarName)];
                report.Columns[colNo].TotalSumExpression = CEmployeeCycle.GetDisplayValue(xBaseItem, sumVal).ToString();
            }

            report.DataSource = list;
            return report;
        }

        /// <summary>
        /// Loads CWageDue installment rows for employee numbers xStartNo to xEndNo. A
        /// xWageDebtTitleID of 0 means all debt titles, and any other value limits rows to that
        /// title. Rows are ordered by employee, then debt, then due date.
        /// </summary>
        public IList RptDetailsDebtData(int xStartNo, int xEndNo, int xWageDebtTitleID)
        {
            // The read-only session is opened outside try, and the finally block closes it whether
            // or not GetList throws.
            DBSession ses = new DBSession(readOnly: true);
            try
            {
                string where =
                    Condition.MakeNumeric("wdue.Debt.Employee.EmployeeNo", xStartNo, xEndNo);
                if (xWageDebtTitleID != 0)
                    where = Condition.Merge(where, "wdue.Debt.DebtTitle.ID = " + xWageDebtTitleID);
                string hql = "From CWageDue wdue";
                // The Where keyword is added only when some condition text was built, so an empty
                // condition still yields valid HQL.
                if (!CalrenorOther.Empty(where))
                    hql += " Where " + where;
                hql += " Order By wdue.Debt.Employee.EmployeeNo, wdue.Debt.ID, wdue.DueDate";
                return ses.GetList(hql);
            }
            finally
            {
                ses.Close();
            }
        }

        /// <summary>
        /// Lays out the installment report over xData. It uses the same rule as RptAnnual: a null
        /// or empty list is reloaded from RptDetailsDebtData. Column field names such as DebtName,
        /// DueNo and Amount must exist on the loaded rows.
        /// </summary>
        public CReport2 RptDetailsDebt(int xStartNo, int xEndNo, int xWageDebtTitleID,
            string xConditionText = null,
            IList xData = null)
        {
            if ((xData == null || xData.Count == 0))
                xData = RptDetailsDebtData(xStartNo, xEndNo, xWageDebtTitleID);

            CReport2 report = new CReport2();
            report.ReportTitle = "گزارش ريز اقساط وام هاي پرسنل";
            // a becomes the row argument of the optional condition line, 1 when that line is
            // added.
            int a = 0;
            if (xConditionText != null)
                report.AddText("columnHeader", EReportCellType.Text,
                    xConditionText, 0, a += 1, report.PageWidth,
                    ETextAnchor.Center, ContentAlignment.TopCenter);
            // Rows are grouped by employee ID, and group 0 drives paging. The load's order by
            // employee number keeps each employee's installments together.
            report.AddGroup("Debt.Employee.ID");
            report.PagingGroupIndex = 0;
            // Each group header shows the employee's EmployeeNoNameSubSb across the full page
            // width.
            report.AddValue("groupHeader1", EReportCellType.Text,
                "Debt.Employee.EmployeeNoNameSubSb", 0, 1, report.PageWidth,
                ETextAnchor.Beginning, ContentAlignment.MiddleRight, false, true);
            report.AddColumn(EReportCellType.Number, "", "رديف", 10,
                false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "نوع وام", 30, true, "DebtName",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "شماره", 10, false, "DebtFileNo",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Money, "", "مبلغ وام", 35, false, "DebtAmount",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "قسط", 10, false, "DueNo",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "سال", 15,
                false, "Year", ContentAlignment.TopRight, false, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "ماه", 20, true, "MonthTitle",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            // Amount is the only column here with the flag that the history reports fill from
            // HasSum.
            report.AddColumn(EReportCellType.Money, "", "مبلغ قسط", 35, false, "Amount",
                ContentAlignment.TopRight, true, false, EAggType.Avr);
            report.AddColumn(EReportCellType.Text, "", "پرداخت", 15, false, "IsPayedTitle",
                ContentAlignment.TopRight, false, false, EAggType.Avr);
            // The installment rows become the data source after the group and columns are set.
            report.DataSource = xData;
            return report;
        }
    }
}
