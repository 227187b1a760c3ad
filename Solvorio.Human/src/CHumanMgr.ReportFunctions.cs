/*
 * Builds the payroll reports and exports for the current wage document and wage cycle. Each data
 * method assembles an HQL condition from `Condition.Merge` pieces: the current cycle or document,
 * the employee-group permissions of the user, and filters from the caller. It runs the query and
 * maps the rows into `CEmployeeCycle` or `CRptBankFile` lists. The report builders then lay those
 * lists out as `CReport2` columns. The bank flow calls `RptBanksDataAsync` first and
 * `RptBanksAsync` on top of it. `RptDiskWageCycle` writes delimited or fixed-width text lines, one
 * or more per employee cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Solvorio.Resource;

using Solvorio.AccessControl;
using Solvorio.Person;

namespace Solvorio.Human
{
    partial class CHumanMgr
    {
        // ********************************************* گزارش لیست حقوق ************
        public async Task<Tuple<IList<CEmployeeCycle>, IList<CEmployeeCycle>, int, int>> GetRptWageTaxEmployeeCyclesAsync(int BranchID, bool WithDiff)
        {
            var CurrWageDoc = CurrentWageDoc;
            // `GetDiff` may yield null. In that case the diff condition stays empty even when
            // `WithDiff` is set.
            var PrevWageDoc = CurrWageDoc.GetDiff();

            var prevHql = "";
            var cnd = Condition.Merge("isnull(ec.HasTax,0) = 1", Condition.MakeNumeric("ec.Branch.ID", BranchID, true), true);

            // `prevHql` is taken from `cnd` before the current-document and employee-group terms
            // are merged into it. The diff query therefore carries only the tax and branch filter
            // plus the previous document ID.
            if (WithDiff && PrevWageDoc != null)
                prevHql = Condition.Merge(cnd, "ec.WageCycle.WageDoc.ID = " + PrevWageDoc.ID, true);

            // From here on, `cnd` restricts the rows to the current wage document and to the
            // employee groups the user may see.
            cnd = Condition.Merge(cnd, String.Format("ec.WageCycle.WageDoc.ID={0}", CurrWageDoc.ID), CEmployeeGroup.UserCondition("ec.WageCycle.EmployeeGroup", null));
            var hql = "from CEmployeeCycle ec left join fetch ec.Employee";

            var hqlDiff = "";
            if (WithDiff)
            {
                // The diff query reuses the base select with its employee fetch, but it gets no
                // `order by`. Only the current list is sorted by employee number.
                hqlDiff = hql;
                hqlDiff += CalrenorOther.Empty(prevHql) ? "" : " where " + prevHql;
            }
            hql += CalrenorOther.Empty(cnd) ? "" : " where " + cnd;
            hql += " order by ec.Employee.EmployeeNo";

            IList<CEmployeeCycle> empCycles;
            IList<CEmployeeCycle> empCyclesDiff;

            // Both queries share one session, which is closed before validation runs. Anything
            // validation touches must therefore already be loaded, which is why the employee is
            // fetched eagerly.
            var dbs = new Common.DBSession(true, true);
            empCycles = await dbs.GetListAsync<CEmployeeCycle>(hql);
            if (WithDiff)
                empCyclesDiff = await dbs.GetListAsync<CEmployeeCycle>(hqlDiff);
            else
                empCyclesDiff = null;
            dbs.Close();
            try
            {
                ValidateEmployeeCycle(empCycles);
            }
            catch (Exception e)
            {
                // Validation failures are rethrown as `CException` carrying only the original
                // message, so the original exception type and stack are not passed on.
                throw new CException(e.Message);
            }
            var total = empCycles.Count;
            // The foreign count reads `ec.Employee` on every cycle. This relies on the fetch join
            // having loaded the employee while the session was open.
            var foreigns = empCycles.Count(ec => ec.Employee.Foreign);

            return new Tuple<IList<CEmployeeCycle>, IList<CEmployeeCycle>, int, int>(empCycles, empCyclesDiff, total, foreigns);
        }

        /// <summary>
        /// Finds the smallest branch ID among the employee cycles of the current wage cycle. When
        /// no cycle has a branch, `min` gives null, which becomes 0 and causes an exception.
        /// </summary>
        public async Task<int> GetTaxBranchIdOfCurrEmpCycAsync()
        {
            var ret = await CPersistable.GetAsync<int?, CEmployeeCycle>(new QueryParam
                {
                    Select = "min({0}.Branch.ID)",
                    Condition = Condition.MakeNumeric("{0}.WageCycle", CurrentWageCycleID, true)
                });

            var taxBranchId = ret ?? 0;
            if (taxBranchId == 0)
                throw new Exception("شعبه مالياتي هيچكدام از پرسنل گروه جاري انتخاب نشده است");

            return taxBranchId;
        }

        /// <summary>
        /// Lays out the landscape payroll tax list for one branch. The rows come from
        /// `GetRptWageTaxEmployeeCyclesAsync`, and every numeric cell is computed per cycle by
        /// `GetTaxValue3(n)`.
        /// </summary>
        public CReport2 RptWageTaxForUcTaxFile3(CTaxBranch Branch, IList<CEmployeeCycle> empCycles)
        {
            // Both problems are collected into one message joined by ". ". A null branch and an
            // empty list therefore produce a single exception that names both.
            var strMessage = CalrenorString.ConcatNonEmpty(". "
                , Branch == null ? "شعبه مالياتي انتخاب نشده است".Translate() : null
                , empCycles == null || !empCycles.Any() ? "موردي يافت نشد" : null
            );

            if (!CalrenorOther.Empty(strMessage))
                throw new Exception(strMessage);

            var rpt = new CReport2
            {
                Orientation = StiPageOrientation.Landscape,
                HasHorizontalLines = true,
                ReportTitle = "ليست حقوق {0}".Translate(CurrentWageDoc.Title)
            };

            rpt.SetHeaderFont(FontSize.TinyFont);
            rpt.SetBodyFont(FontSize.TinyFont);

            rpt.AddText("columnHeader", EReportCellType.Expression, "تاريخ گزارش گيري: " + CalrenorDateTime.ShamsiToday(), 0, 1, 40, ETextAnchor.TopCenter, ContentAlignment.TopLeft, false);
            // The branch name appears only for a positive ID. The earlier check has already ruled
            // out a null `Branch`, so reading `.ID` here is reached only with a branch present.
            if (Branch.ID > 0)
                rpt.AddText("columnHeader", EReportCellType.Expression, "شعبه: " + Branch.Name, rpt.PageWidth / 2 - 50, 1, 100, ETextAnchor.TopCenter, ContentAlignment.TopCenter, false);
            rpt.AddText("columnHeader", EReportCellType.Expression, "تعداد کارکنان: " + empCycles.Count, rpt.PageWidth - 30, 1, 30, ETextAnchor.TopCenter, ContentAlignment.TopRight, false);

            rpt.AddColumn(EReportCellType.LineNumber, "", "رديف", 6d, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "كدپرسنل", 10d, false, "Employee.EmployeeNo", ContentAlignment.TopRight, false, false, 1, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "نام خانوادگي", 15d, false, "Employee.LName", ContentAlignment.TopRight, false, false, 1, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "نام", 15d, false, "Employee.FName", ContentAlignment.TopRight, false, false, 2, EAggType.None);

            // `groupIndex` alternates 1, 2, 1, 2 over the columns that are actually added. In the
            // same way, the two name columns use groups 1 and 2.
            var groupIndex = 0;
            var width = 16;
            var g1ValueIndices = new int[] { 10, 11, 12, 13, 14, 15, 16, 25, 26, 31, 32 };
            // Indices 7 to 39 give 33 values. Skipping 9 and 11 leaves 31 numeric columns. For
            // example, 7 gets group 1, 8 gets group 2, 10 gets group 1 and 12 gets group 2.
            for (var valueIndex = 7; valueIndex <= 39; valueIndex++)
            {
                switch (valueIndex)
                {
                    case 9:
                    case 11:
                        continue;
                    default:
                        groupIndex++;
                        if (groupIndex > 2)
                            groupIndex = 1;
                        // Ten of the listed indices get width 15. The listed 11 never reaches this
                        // line. The other 21 columns get width 16, so the numeric block spans
                        // 10×15 + 21×16 = 486 units.
                        width = g1ValueIndices.Contains(valueIndex) ? 15 : 16;
                        rpt.AddColumn(EReportCellType.Numeric, "", valueIndex.ToString(), width, false, "GetTaxValue3(" + valueIndex + ")", ContentAlignment.TopRight, false, true, groupIndex, EAggType.None);
                        break;
                }
            }

            rpt.DataSource = empCycles;
            return rpt;
        }
        /// <summary>
        /// Returns the bank payment rows of the current wage cycle for one base item. The amount
        /// column is `Value&lt;ValueIndex&gt;` on the cycle, so `ValueIndex` 12 reads `ec.Value12`.
        /// </summary>
        public async Task<IList<CRptBankFile>> RptBanksDataAsync(CBaseItem xBaseItem, string placeCondition, CAccountType xAccountType, int startEmployeeNo, int endEmployeeNo)
        {
            var BaseItemValue = "Value" + xBaseItem.ValueIndex.ToString().Trim();

            var sql = "select ec.Employee.AccountNo, ec." + BaseItemValue;
            sql += ", ec.Employee.EmployeeNo, ec.Employee.Person.FName, ec.Employee.Person.LName";
            sql += " , at.Title";
            // The account type is left-joined, so employees without an account type still appear,
            // with an empty type title.
            sql += " from CEmployeeCycle ec left join ec.Employee.AccountType as at";

            var condition = "ec." + "WageCycle.ID = " + CurrentWageCycle.ID;
            // The place condition from the caller is combined with the place-tree condition for
            // the user and with the employee-group permission filter.
            condition = Condition.Merge(condition, placeCondition, ((ITreeFactory)CKernelMgr.PlaceFactory).GetUserCondition("{0}"), CEmployeeGroup.UserCondition("ec.WageCycle.EmployeeGroup", null));
            if (xAccountType != null)
                condition = Condition.Merge(condition, " ec.Employee.AccountType.ID = " + xAccountType.ID, true);
            // The employee-number range is added only when at least one bound is positive.
            if (startEmployeeNo > 0 || endEmployeeNo > 0)
                condition = Condition.Merge(condition, Condition.MakeNumeric("ec.Employee.EmployeeNo", startEmployeeNo.ToString(), endEmployeeNo.ToString(), true), true);
            // Only employees with a positive amount for the item are returned.
            condition = Condition.Merge(condition, "ec." + BaseItemValue + " > 0", true);

            sql += " where " + condition;
            sql += " order by ec.Employee.EmployeeNo";

            var dbs = new DBSession(false, true);
            var bi = await dbs.GetListAsync(sql);

            dbs.Close();

            if (bi.Count == 0)
                throw new Exception("موردي يافت نشد");

            var rptBankFiles = new List<CRptBankFile>();

            // Each row is an array in select order: 0 account number, 1 amount, 2 employee number,
            // 3 first name, 4 last name, 5 account type title. Reordering the select requires
            // changing these indices too.
            foreach (Array item in bi)
            {
                var rptBankFile = new CRptBankFile();

                rptBankFile.AccountNo = CalrenorOther.GetStringArrayValue(item, 0);
                rptBankFile.Amount = CalrenorOther.GetDoubleArrayValue(item, 1);

                rptBankFile.EmployeeNo = CalrenorOther.GetIntArrayValue(item, 2);
                rptBankFile.FName = CalrenorOther.GetStringArrayValue(item, 3);
                rptBankFile.LName = CalrenorOther.GetStringArrayValue(item, 4);
                rptBankFile.AccountType = CalrenorOther.GetStringArrayValue(item, 5);
                rptBankFiles.Add(rptBankFile);
            }
            return rptBankFiles;
        }
        /// <summary>
        /// Loads the data through `RptBanksDataAsync`, which throws when nothing matches. It then
        /// builds a bank list whose header summarises the filters.
        /// </summary>
        public async Task<CReport2> RptBanksAsync(CBaseItem xBaseItem, string placeCondition, string placeConditionTitle, CAccountType xAccountType, int startEmployeeNo, int endEmployeeNo)
        {
            var list = await RptBanksDataAsync(xBaseItem, placeCondition, xAccountType, startEmployeeNo, endEmployeeNo);

            var rpt = new CReport2();

            rpt.ReportTitle = "گزارش " + xBaseItem.FullTitle + " در " + CurrentWageDoc.Title;

            var accountTypeTitle = xAccountType?.Title ?? "";
            // The header is the account-type part, then a space and the place title, then the
            // "from" and "to" employee-code parts for each positive bound. With no account type,
            // the text starts with a space.
            var strConditions = accountTypeTitle == "" ? "" : "حساب بانكي : " + accountTypeTitle;
            strConditions += " " + placeConditionTitle;
            if (startEmployeeNo > 0)
                strConditions += " از كد " + startEmployeeNo.ToString();
            if (endEmployeeNo > 0)
                strConditions += " تا كد " + endEmployeeNo.ToString();

            rpt.AddText("pageHeader", EReportCellType.Expression, strConditions, 0, 1, rpt.PageWidth, ETextAnchor.TopJustified, ContentAlignment.TopCenter, false);

            rpt.AddColumn(EReportCellType.LineNumber, "", "رديف", 10d, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.LineNumber, "", "شماره پرسنلي", 20d, false, "EmployeeNo", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "نام", 25d, true, "FName", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "نام خانوادگي", 30d, true, "LName", ContentAlignment.TopRight, false, false, EAggType.None);

            rpt.AddColumn(EReportCellType.Expression, "", "نوع حساب", 36d, false, "AccountType", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "شماره حساب", 36d, false, "AccountNo", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Numeric, "", "مبلغ", 30d, false, "Amount", ContentAlignment.TopRight, false, true, EAggType.None);

            rpt.DataSource = list;
            return rpt;
        }
        /// <summary>
        /// Exports the employee cycles selected by groups, employee-number range and condition as
        /// text lines in the column order of the disk definition. It returns the lines and writes
        /// them as UTF-8 only when `xSaveFile` is true.
        /// </summary>
        public IList<string> RptDiskWageCycle(
              CWageDisk xWageDisk
            , string xFileName
            , int xStartNo
            , int xEndNo
            , string xCondition
            , bool xSaveFile = true
        )
        {
            if (xWageDisk == null)
                throw new Exception("نوع فايل انتخاب نشده است");
            if (CalrenorOther.Empty(xFileName))
                throw new Exception("فايل خروجي نامشخص است");

            // `CBaseItemHelper.Refresh` runs before any row is formatted. The default column case
            // reads values through the `employeeCycle[VarName]` indexer.
            IList<CEmployeeCycle> mEmployeeCycles = CWageDoc.GetEmployeeCyclesX(xWageDisk.AllGroups, xStartNo, xEndNo, xCondition);
            var lines = new List<string>();
            int lineNumber = 0;

            var columns = xWageDisk.GetSortedColumns();
            CBaseItemHelper.Refresh();

            foreach (CEmployeeCycle employeeCycle in mEmployeeCycles)
            {
                // Keeps the dues of this cycle whose debt title is one of the titles of the disk.
                // The inner `break` makes each due count at most once.
                var wageDues = new ArrayList();
                foreach (CWageDue wageDue in employeeCycle.WageDues)
                {
                    foreach (CWageDebtTitle debtTitle in xWageDisk.DebtTitles)
                    {
                        if (wageDue.Debt.DebtTitle.ID == debtTitle.ID)
                        {
                            wageDues.Add(wageDue);
                            break;
                        }
                    }
                }

                // With debt titles configured, one line is written per matching due, so an
                // employee with no matching due gets no line. Without titles, `wageDues` stays
                // empty and exactly one line is written, with debt fields left empty or zero.
                var wageDuesCount = (xWageDisk.DebtTitles.Count > 0 ? wageDues.Count : 1);
                for (int i = 0; i < wageDuesCount; i++)
                {
                    var newLine = "";
                    var firstField = true;
                    string xFileNo = "";
                    Double xDueAmount = 0;
                    Double xRemainAmount = 0;
                    Double xDebtAmount = 0;
                    Int64 xDebtTitleCode = 0;
                    if (wageDues.Count > 0)
                    {
                        var wageDue = ((CWageDue)wageDues[i]);
                        xFileNo = wageDue.Debt.FileNo;
                        xDueAmount = wageDue.Amount;
                        xDebtAmount = wageDue.Debt.Amount;
                        xRemainAmount = wageDue.Debt.GetRemain(wageDue.Year, wageDue.Month);
                        xDebtTitleCode = wageDue.Debt.DebtTitle.Code;
                    }
                    foreach (CWageDiskColumn column in columns)
                    {
                        string value;
                        switch (column.VarName)
                        {
                            case "LineNumber":
                                // `lineNumber` is shared across all employees and increases only
                                // when a `LineNumber` column is emitted, so it numbers the output
                                // lines running from 1.
                                value = Convert.ToString(++lineNumber);
                                break;
                            case "FileNo":
                                value = xFileNo;
                                break;
                            case "DueAmount":
                                value = xDueAmount.ToString();
                                break;
                            case "DebtAmount":
                                value = xDebtAmount.ToString();
                                break;
                            case "DebtRemain":
                                value = xRemainAmount.ToString();
                                break;
                            case "DebtTitleCode":
                                value = xDebtTitleCode.ToString();
                                break;
                            default:
                                value = employeeCycle[column.VarName]?.ToString() ?? "";
                                break;
                        }
                        if (xWageDisk.FixedColumnWidth)
                        {
                            // Fixed-width fields are padded on the right and then cut to width.
                            // With width 5, "123" becomes "123  " and "1234567" becomes "12345".
                            // No separator is written in this mode.
                            value = value.PadRight(column.Width, ' ');
                            if (value.Length > column.Width)
                                value = value.Substring(0, column.Width);
                        }
                        else
                        {
                            // In delimited mode, the separator goes before every field except the
                            // first, so there is no leading or trailing separator.
                            if (!firstField)
                                newLine += xWageDisk.SeparatorChar.ToString();
                        }
                        newLine += value;
                        firstField = false;
                    }
                    lines.Add(newLine);
                }
            }

            if (xSaveFile)
                File.WriteAllLines(xFileName, lines.ToArray(), Encoding.UTF8);
            return lines;
        }
        /// <summary>
        /// Builds the bank file rows synchronously for a given wage cycle. With no base item it
        /// returns an empty list. `{0}` in the query parts stands for the employee-cycle alias
        /// supplied by `CPersistable`.
        /// </summary>
        public List<CRptBankFile> RptBankFileData(CBaseItem xBaseItem, CWageCycle xWageCycle, string xPlaceCnd, CAccountType xAccountType, int empStartNo
                                                , int empEndNo, bool xSortByEmployeeNo)
        {
            var dataRows = new List<CRptBankFile>();
            if (xBaseItem != null)
            {
                // The filter keeps only employees with a non-blank account number and a positive
                // item value, on top of the cycle, group, place, account-type and number-range
                // filters.
                var xCondition = Condition.Merge(Common.Condition.MakeNumeric("{0}.WageCycle.ID ", xWageCycle != null ? xWageCycle.ID : 0, true),
                    CEmployeeGroup.UserCondition("{0}.WageCycle.EmployeeGroup", null),
                    xPlaceCnd,
                    Common.Condition.MakeNumeric("employee.AccountType.ID ", xAccountType != null ? xAccountType.ID : 0, true),
                    "ltrim(rtrim(isnull(employee.AccountNo,''))) <> ''",
                    Common.Condition.Make("employee.EmployeeNo", empStartNo.ToString(), empEndNo.ToString()),
                    " {0}.Value" + (xBaseItem != null ? xBaseItem.ValueIndex.ToString().Trim() : null) + " > 0")
                    + (xSortByEmployeeNo ? " order by employee.EmployeeNo" : " order by ltrim(employee.AccountNo)");

                QueryParam xQp = new QueryParam();
                xQp.Select = "employee.AccountNo as AccountNo, {0}.Value" + xBaseItem.ValueIndex.ToString().Trim() + @" as Amount
                            , employee.EmployeeNo as EmployeeNo, person.FName as FName, person.LName as LName";

                xQp.Join = " Left Join {0}.Employee employee left join employee.Person person ";
                xQp.Condition = xCondition;

                var xList = CPersistable.GetList<ViewModel, CEmployeeCycle>(xQp, false);
                foreach (ViewModel vm in xList)
                {
                    // Account type is not selected here, so rows built this way leave
                    // `AccountType` unset. `RptBankFile` has no column for it.
                    CRptBankFile mRptBankFile = new CRptBankFile
                    {
                        AccountNo = vm["AccountNo"]?.ToString(),
                        Amount = double.Parse(vm["Amount"]?.ToString()),
                        EmployeeNo = int.Parse(vm["EmployeeNo"]?.ToString()),
                        FName = vm["FName"].ToString(),
                        LName = vm["LName"].ToString(),
                    };
                    dataRows.Add(mRptBankFile);
                }
            }
            return dataRows;

        }

        /// <summary>
        /// Lays out a portrait summary of item values. A group band is added only when
        /// `xGroupByValue` is non-empty. Its text is used only for that check, and grouping reads
        /// the `GroupByValue` and `GroupByText` properties of each row.
        /// </summary>
        public CReport2 RptBriefItem(List<CRptBriefItem> list, string xConditionText, string xGroupByValue, string xReportTitle = "گزارش ماهانه خلاصه مقادير آيتم ها")
        {
            var rpt = new CReport2("WageReports");

            rpt.Alignment = Common.EAlignment.Portrait;

            rpt.ReportTitle = xReportTitle;

            if (!CalrenorOther.Empty(xGroupByValue))
            {
                rpt.AddGroup("GroupByValue", "GroupByText", true, true);
                // Paging is tied to the first group, so each group value starts on its own page.
                rpt.PagingGroupIndex = 0;
            }

            rpt.AddText("columnHeader", EReportCellType.Expression, xConditionText, 0, 1, rpt.PageWidth, ETextAnchor.TopJustified, ContentAlignment.TopCenter, false);
            rpt.AddColumn(EReportCellType.LineNumber, "", "رديف", 12d, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "شرح آيتم", 60d, false, "Title", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Format4, "", "مقدار", 35d, false, "Value", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.DataSource = list;
            return rpt;
        }
        /// <summary>
        /// Lays out the rows from `RptBankFileData`. The filter text is printed in the page header
        /// only when it is given.
        /// </summary>
        public CReport2 RptBankFile(List<CRptBankFile> list, string xReportTitle, string xConditionText = null)
        {
            var rpt = new CReport2();
            rpt.ReportTitle = xReportTitle;
            if (!CalrenorOther.Empty(xConditionText))
                rpt.AddText("pageHeader", EReportCellType.Expression, xConditionText, 0, 1, rpt.PageWidth, ETextAnchor.TopJustified, ContentAlignment.TopCenter, false);
            rpt.AddColumn(EReportCellType.LineNumber, "", "رديف", 10d, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.LineNumber, "", "شماره پرسنلي", 20d, false, "EmployeeNo", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "نام", 25d, true, "FName", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "نام خانوادگي", 30d, true, "LName", ContentAlignment.TopRight, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Expression, "", "شماره حساب", 40d, false, "AccountNo", ContentAlignment.TopLeft, false, false, EAggType.None);
            rpt.AddColumn(EReportCellType.Numeric, "", "مبلغ", 32d, false, "Amount", ContentAlignment.TopRight, false, true, EAggType.None);
            rpt.DataSource = list;
            return rpt;
        }

        /// <summary>
        /// Returns employee cycles for the wage-document report, filtered by a year-month range, an
        /// employee-number range, and place, center, project and employee-group conditions. Cycles
        /// are either ordered per employee or ordered by a place, center or project code.
        /// </summary>
        public IList<CEmployeeCycle> RptWageDocData(bool xGroupByEmployee
           , bool xGroupByPlace, bool xGroupByCenter, bool xGroupByProject
            , int xStartNo, int xEndNo, int xStartYearMonth, int xEndYearMonth
            , String xPlaceCnd, String xCenterCnd, String xProjectCnd, String xEmployeeGroupCnd
            , IList<int> xTitleIds, bool xSortByLastName
            , string xConditionText, string xTitlesConditionText)
        {
            // `CBaseItemHelper.Refresh` runs before the query is built, so base-item data is
            // current before the cycles are returned.
            CBaseItemHelper.Refresh();
            // Year and month are compared as one number, Year*100+Month. For example, month 3 of
            // year 10 gives 1003, so a range from 1001 to 1012 covers that whole year.
            string hql = Condition.Merge(
                Common.Condition.MakeNumeric("wd.Year*100+wd.Month", xStartYearMonth, xEndYearMonth, true),
                Condition.MakeNumeric("emp.EmployeeNo", xStartNo, xEndNo, true),
                CalrenorOther.Format(xPlaceCnd, "{0}.Place"),
                CalrenorOther.Format(xCenterCnd, "{0}.Center"),
                CalrenorOther.Format(xProjectCnd, "{0}.Project")
                );

            if (xGroupByEmployee)
            {
                // In this path, the aliases `et`, `eg`, `emp` and `wd` are expected from
                // `CEmployeeCycle.GetList`. Without an explicit group condition, only the employee
                // groups permitted for the user are allowed.
                hql = Condition.Merge(hql, Condition.MakeInNumeric("et", xTitleIds)
                         , !CalrenorOther.Empty(xEmployeeGroupCnd) ? CalrenorOther.Format(xEmployeeGroupCnd, "eg") : Condition.MakeIn("eg.ID", CEmployeeGroup.GetPermittedIDs(null)));

                // Optional last- and first-name ordering comes before employee number and period,
                // so each employee's cycles stay together in period order.
                var sort = (xSortByLastName ? "emp.Person.LName, emp.Person.FName, " : "") + " emp.EmployeeNo, wd.Year*100+wd.Month";
                return CEmployeeCycle.GetList(hql, sort, false, false);
            }
            else
            {
                // Place takes precedence over center, and center over project, when several
                // group-by flags are set; with none the rows group by project, as RptWageDoc does.
                var xGroupByFieldName = xGroupByPlace ? "Place" : xGroupByCenter ? "Center" : "Project";

                // The group filter here targets `wageCycle.EmployeeGroup`, the alias joined just
                // below, rather than `eg`.
                hql = Condition.Merge(hql,
                        !CalrenorOther.Empty(xEmployeeGroupCnd) ? CalrenorOther.Format(xEmployeeGroupCnd, "wageCycle.EmployeeGroup") : Condition.MakeIn("wageCycle.EmployeeGroup.ID", CEmployeeGroup.GetPermittedIDs(null)), true);

                var qp = new QueryParam
                {
                    Join = " left join {0}.Employee emp left join {0}.WageCycle wageCycle left join wageCycle.WageDoc wd",
                    Condition = hql + " Order By ltrim({0}." + xGroupByFieldName + ".Code), emp.ID",
                };

                return CPersistable.GetList<CEmployeeCycle>(qp,false);

            }
        }
    }
}
