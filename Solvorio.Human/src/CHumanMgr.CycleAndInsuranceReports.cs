/*
 * Builds two payroll reports on a CHumanMgr: a configurable multi-column wage-cycle report and a
 * social-insurance list with totals. RptWageCycleAsync first checks its inputs and throws all
 * errors at once. It then loads employee cycles, folds them into one ViewModel row per employee
 * with "col_<column ID>" keys, and lays out matching CReport2 columns. RptInsuranceAsync gets a
 * prerequisite tuple (cycles plus three sums) from GetRptInsurancePrerequisiteAsync once and
 * passes it to RptInsuranceDataAsync, so the data method can reuse it instead of fetching it
 * again. Both paths call CBaseItemHelper.Refresh before looking up items, and both read manager
 * state such as CurrentWageCycle.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Kernel;
using Solvorio.Resource;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Human
{
    /// <summary>
    /// کنترلر انسانی
    /// </summary>
    public partial class CHumanMgr : IMgr
    {
        /// <summary>
        /// Every validation error is collected and thrown together as one newline-joined exception.
        /// Because a null xWageReport adds an error and throws before the query, the later
        /// unguarded xWageReport.AllGroups is only reached with a report.
        /// </summary>
        public async Task<CReport2> RptWageCycleAsync(bool xGroupByCenter, bool xGroupByProject, bool xGroupByPlace,
            bool xGroupByEmployeeGroup, bool xGroupByTaxBranch, CWageDoc xEndWageDoc, CWageDoc xStartWageDoc,
            CWageReport xWageReport, int xStartNo, int xEndNo, CEmployeeTitle xEmployeeTitle,
            string fromEndDate, string toEndDate, CWorkShop xWorkshop, string condition, string conditionTitle,
            CAccountType xAccountType, CTaxBranch xTaxBranch,
            string employeeGroupCondition, string xPlaceCondition, string xCenterCondition, string xProjectCondition,
            string xProjectConditionTitle, string xCenterConditionTitle, string xPlaceConditionTitle)
        {

            IList<string> errorList = new List<string>();
            if (xWageReport == null)
            {
                errorList.Add("گزارش کاربر انتخاب نشده است".Translate());
            }

            // The group-reports permission is only demanded when the chosen report covers all
            // groups.
            if (xWageReport?.AllGroups == true)
            {
                if (!AccessMgr.Instance().IsPermitted("GET_WAGE_GROUP_REPORTS"))
                {
                    errorList.Add("حق دسترسي استخراج گزارشات گروهها براي شما تعريف نشده است");
                }
            }
            if (xStartWageDoc.YearMonth > xEndWageDoc.YearMonth)
            {
                errorList.Add("تاريخ شروع از تاريخ پايان بزرگتر است");
            }
            // End-of-work dates are compared as strings with CompareTo. An empty toEndDate skips
            // the check and leaves the range open at the top.
            if (toEndDate != "" && fromEndDate.CompareTo(toEndDate) > 0)
            {
                errorList.Add("تاريخ شروع خاتمه کار از تاريخ پايان خاتمه کار بزرگتر است");
            }

            if (errorList.Count() != 0)
            {
                throw new Exception(string.Join(Environment.NewLine, errorList));
            }

            // Folds the current user's employee-group condition and place condition into the
            // caller's filters before they reach the cycle query.
            employeeGroupCondition = Condition.Merge(employeeGroupCondition, CEmployeeGroup.UserCondition("{0}", null), true);
            xPlaceCondition = Condition.Merge(xPlaceCondition, CKernelMgr.PlaceFactory.GetUserCondition("{0}"), true);

            string[] subSectionNames = {
                "Project",
                "Center",
                "Place",
            };
            // Center wins over Place, and Place wins over Project. If both xGroupByProject and
            // xGroupByCenter are set, groupNameKey is "Center". It stays null when none of the
            // three is set.
            string groupNameKey = (xGroupByCenter ? subSectionNames[1] : (xGroupByPlace ? subSectionNames[2] : (xGroupByProject ? subSectionNames[0] : null)));

            // groupById is a "{0}"-placeholder field list passed to the query, e.g.
            // "{0}.Center.Name, {0}.Center.ID" for Center. Employee group and tax branch are only
            // used when no section key was chosen. The result is null when nothing groups.
            var groupById = !groupNameKey.Empty() ? "{0}." + groupNameKey + ".Name, {0}." + groupNameKey + ".ID"
                : xGroupByEmployeeGroup ? "{0}.Employee.EmployeeGroup.Title"
                : xGroupByTaxBranch ? "{0}.Branch.Name, {0}.Branch.ID" : null;

            // groupBy and groupByTitle are property paths on a cycle, e.g. "CenterID"/"CenterName"
            // or "Employee.EmployeeGroupID"/"Employee.EmployeeGroupTitle". Both are read later
            // through GetPropertyValue.
            var groupBy = !groupNameKey.Empty() ? groupNameKey + "ID"
                : xGroupByEmployeeGroup ? "Employee.EmployeeGroupID" : xGroupByTaxBranch ? "BranchID" : null;
            var groupByTitle = !groupNameKey.Empty() ? groupNameKey + "Name"
                : xGroupByEmployeeGroup ? "Employee.EmployeeGroupTitle" : xGroupByTaxBranch ? "BranchName" : null;

            //اگر ماه مقطع ؟ آنگاه تفکيک گ ت م ک ح س ا و ب ش
            var isGrouped =
                xEndWageDoc.YearMonth - xStartWageDoc.YearMonth == 0
                && (xGroupByEmployeeGroup || xGroupByPlace || xGroupByCenter || xGroupByProject || xGroupByTaxBranch)
                && !groupBy.Empty();

            // Fetches every cycle matching the filters across the start-to-end wage document
            // range. Several cycles per employee come back when the range spans more than one
            // month.
            var DC = CWageDoc.GetEmployeeCyclesX(xWageReport.AllGroups,
                employeeGroupCondition, xStartWageDoc, xEndWageDoc, xStartNo, xEndNo,
                xEmployeeTitle, fromEndDate, toEndDate, xWorkshop, xPlaceCondition,
                xCenterCondition, xProjectCondition, condition, xAccountType, xTaxBranch,
                groupById);
            if (DC.Count == 0)
            {
                throw new Exception("موردي يافت نشد");
            }

            CReport2 R = new CReport2("WageReports");
            // The wage report is reloaded by ID, and its stored paper, font size, orientation and
            // name drive the layout rather than the passed object.
            var wageReport = await CPersistable.GetXAsync<CWageReport>(xWageReport.ID);
            R.HasHorizontalLines = true;
            R.SetPaper(wageReport.PaperKind2);
            R.ValueFont = new Font(R.ValueFont.Name, wageReport.FontSize, FontStyle.Regular);
            R.TextFont = new Font(R.TextFont.Name, wageReport.FontSize, FontStyle.Bold);
            R.Orientation = wageReport.Landscape ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            // A single document gives just its title. Different start and end documents give
            // "start تا end".
            R.ReportTitle = wageReport.Name + " - " +
                (xStartWageDoc.ID == xEndWageDoc.ID
                ? xStartWageDoc.Title
                : xStartWageDoc.Title + " تا " + xEndWageDoc.Title);

            if (xAccountType != null)
                R.ReportTitle += " - حساب بانکي:" + xAccountType.Title;
            // With a workshop chosen, the workshop name and report title go into pageHeader0 rows
            // 1 and 2, and ReportTitle is nulled so the title is not printed twice.
            if (xWorkshop != null)
            {
                R.HasOwnerName = false;
                R.AddText("pageHeader0", EReportCellType.Text, xWorkshop.WorkShopName, 0, 1, R.PageWidth, ETextAnchor.Text, ContentAlignment.TopCenter, false);
                R.AddText("pageHeader0", EReportCellType.Text, R.ReportTitle, 0, 2, R.PageWidth, ETextAnchor.Text, ContentAlignment.TopCenter, false);
                R.ReportTitle = null;
            }
            // Each filter contributes text only when set. Zero start or end codes mean no bound,
            // and empty date strings are skipped, so with no filters only the trimmed place and
            // center titles remain.
            string conditionTitle1 = ((xStartNo == 0 ? "" : "از كد: " + xStartNo) +
                (xEndNo == 0 ? "" : " تا كد: " + xEndNo) +
                (xEmployeeTitle == null ? "" : " سمت: " + xEmployeeTitle.Title) +
                (xTaxBranch == null ? "" : "شعبه: " + xTaxBranch.Name) +
                (fromEndDate.Empty() ? "" : " از تاريخ خاتمه کار:" + fromEndDate) +
                (toEndDate.Empty() ? "" : " تا تاريخ خاتمه کار:" + toEndDate) +
                " " + xPlaceConditionTitle +
                " " + xCenterConditionTitle).Trim();
            // The condition title is appended only when an actual condition string was given.
            if (!condition.Empty())
                conditionTitle1 += " شرط : " + conditionTitle;
            R.AddText("pageHeader", EReportCellType.Text,
                conditionTitle1,
                0, 1, R.PageWidth, ETextAnchor.Text, ContentAlignment.TopCenter, false);

            //خانه هاي گزارش گروه بندي
            if (isGrouped)
            {
                // Registers a report group on groupBy with its title. This only happens for a
                // single-month run with a usable grouping key.
                R.AddGroup(groupBy, groupByTitle, true, true);
                R.PagingGroupIndex = 0;
            }

            // Refreshed before GetItem and GetIndex lookups below so column variable names resolve
            // against current items.
            CBaseItemHelper.Refresh();

            var colList = wageReport.GetSortedColumns();
            double nextRightPosition = 0;
            // Cycles are grouped by employee ID, giving one row per employee. i is the employee's
            // position, so LineNumber is i + 1. An employee with three monthly cycles in the range
            // yields one row built from all three.
            List<ViewModel> data = DC.GroupBy(ec => ec.Employee.ID).Select((entry, i) =>
            {
                ViewModel m = new ViewModel();
                List<CEmployeeCycle> ec = entry.ToList<CEmployeeCycle>();
                if (isGrouped)
                {
                    // Dots are stripped from the key, e.g. "Employee.EmployeeGroupID" becomes
                    // "EmployeeEmployeeGroupID". The group value comes from the employee's first
                    // cycle.
                    m[groupBy.Replace(".", "")] = CalrenorOther.GetPropertyValue(ec.FirstOrDefault(), groupBy);
                    m[groupByTitle.Replace(".", "")] = CalrenorOther.GetPropertyValue(ec.FirstOrDefault(), groupByTitle);
                }

                foreach (CWageReportColumn column in colList)
                {
                    CBaseItem item = CBaseItemHelper.GetItem(column.VarName);
                    string columnName = "col_" + column.ID.ToString();
                    if (column.Expression == "LineNumber")
                    {
                        m[columnName] = i + 1;
                    }
                    else if (item != null && (item.ItemType == EItemType.HM || item.ItemType == EItemType.DHM))
                    {
                        // HM and DHM items are summed from each cycle's raw Values slot for the
                        // variable. The raw sum is kept under the "___value" key for the column
                        // total, and the cell gets the formatted display string. For example, 90
                        // and 30 give 120 stored and GetDisplayValue(item, 120) shown.
                        var sum = ec.Sum(x => x.Values[CBaseItemHelper.GetIndex(column.VarName)]);
                        m[columnName + "___value"] = sum;
                        m[columnName] = CEmployeeCycle.GetDisplayValue(item, sum).ToString();
                    }
                    else
                    {
                        // Other columns are summed only when the employee has more than one cycle
                        // and the column or its item is marked HasSum. Otherwise the first cycle's
                        // value is used. Summing needs every value to convert to double.
                        if (ec.Count > 1 && (column.HasSum || item?.HasSum == true))
                            m[columnName] = ec.Sum(x => Convert.ToDouble(x.GetValue(column.Expression)));
                        else
                        if (ec.Count > 0)
                            m[columnName] = ec[0].GetValue(column.Expression);
                    }
                }
                return m;
            }).ToList();
            // Second pass over the same columns builds the layout. Invisible columns still
            // received values above but get no report column here.
            for (int i = 0; i < colList.Count; i++)
            {
                CWageReportColumn column = (CWageReportColumn)colList[i];
                if (!column.Visible)
                    continue;
                double cw = column.DispInLine2 ? nextRightPosition : column.Width;
                nextRightPosition = column.Width;
                var columnName = "col_" + column.ID.ToString();
                // LineNumber columns bind to "LineNumber" instead of their "col_" key.
                var expression = column.Expression == "LineNumber" ? "LineNumber" : columnName;
                EReportCellType t = column.IsText ? EReportCellType.Text : EReportCellType.Auto;
                // Line numbers and employee numbers are forced to Numeric2 whatever IsText says.
                if (column.Expression == "LineNumber" || column.Expression == "EmployeeNo")
                    t = EReportCellType.Numeric2;

                var index = R.AddColumn(t, "", column.Title, cw, false, expression,
                    ContentAlignment.TopRight,
                    column.HasSum, column.HasSum, column.DispInLine2 ? 2 : 1);
                // HM and DHM cells hold display strings, so their column total is computed here
                // from the raw "___value" sums of all rows and formatted the same way as the
                // cells.
                CBaseItem item = CBaseItemHelper.GetItem(column.VarName);
                if (item != null && (item.ItemType == EItemType.HM || item.ItemType == EItemType.DHM))
                {
                    var cs = data.Sum(m => Convert.ToDouble(m[columnName + "___value"]));
                    R.Columns[index].TotalSumExpression = CEmployeeCycle.GetDisplayValue(item, cs).ToString();
                }
            }
            R.DataSource = data;
            return R;
        }

        /// <summary>
        /// Returns the insurance rows, the summed "Bmskk" values, and the overall total. It throws
        /// on a missing permission, on no workshops, on any employee without an insurance number,
        /// or when no rows result.
        /// </summary>
        public async Task<Tuple<IList<CInsureListItem>, double, double>> RptInsuranceDataAsync(CWorkShop xWorkshop, string placeCondition, WageParam xInsuranceType, bool orderByEmployeeName, bool xWithDiff
            , Tuple<IList<CEmployeeCycle>, double, double, double> prerequisiteTuple = null)
        {
            IList<string> errorList = new List<string>();
            if (!AccessMgr.Instance().IsPermitted("GET_WAGE_GROUP_REPORTS"))
            {
                errorList.Add("حق دسترسي استخراج گزارشات گروهها براي شما تعريف نشده است");
            }
            // At least one workshop must exist, whatever xWorkshop is passed.
            if (CWorkShop.GetList(false, null).Count == 0)
            {
                errorList.Add("هيچ كارگاهي تعريف نشده است");
            }

            if (errorList.Count() != 0)
            {
                throw new Exception(string.Join(Environment.NewLine, errorList));
            }

            // A caller that already holds the prerequisite tuple passes it in, so the cycles and
            // sums are not fetched a second time.
            if (prerequisiteTuple == null)
            {
                prerequisiteTuple = await GetRptInsurancePrerequisiteAsync(xWorkshop, placeCondition, xInsuranceType, orderByEmployeeName, xWithDiff);
            }

            // Item1 holds the cycles, and Item2 to Item4 hold three precomputed insurance sums
            // that are only added into the total below.
            IList<CEmployeeCycle> DC = prerequisiteTuple.Item1;
            double InsNormalLeftSum = prerequisiteTuple.Item2;
            double InsRightSum = prerequisiteTuple.Item3;
            double InsHazardLeftSum = prerequisiteTuple.Item4;

            double suspendedBmskfSum = 0;
            // Collects every cycle with an empty insurance number, sorted by employee number.
            // Cycles for employees 105 and 12 produce one error listing "12 , 105".
            List<int> EmployeeNoWithoutInsureNo = (from x in DC where CalrenorOther.Empty(x.EmployeeInsureNo) select x.EmployeeNo).OrderBy(x => (x)).ToList<int>();
            if (EmployeeNoWithoutInsureNo.Any())
            {
                throw new Exception("شماره بيمه نامشخص است. شماره پرسنلي: {0}".Translate(string.Join(" , ", EmployeeNoWithoutInsureNo)));
            }
            IList<CInsureListItem> ds = new List<CInsureListItem>();

            CBaseItemHelper.Refresh();
            foreach (CEmployeeCycle ec in DC)
            {
                CInsureListItem m = new CInsureListItem()
                {
                    EmployeeNo = ec.Employee.EmployeeNo,
                    Name = ec.Employee.LName + "، " + ec.Employee.FName,
                    IdNo = ec.Employee.IdNo,
                    SSN = ec.Employee.SSN,
                    DadName = ec.Employee.DadName,
                    InsureNo = ec.Employee.InsureNo,
                    EmployeeTitle = ec.EmployeeTitleText,
                    BmShl = (ec.InsureJob == null) ? "" : ec.InsureJob.Dsc,
                    Male = ec.Employee.Sex == EGender.Male ? "*" : "",
                    Female = ec.Employee.Sex == EGender.Female ? "*" : "",
                    Foreign = ec.Employee.Foreign ? "*" : "",
                };

                // جلوگيري از ارسال تاريخ شروع کار سابق به صندوق تامين که موجب خطا در ارسال ليست بيمه هاي هفتگي خواهد شد.
                if (!PrintStartDateInInsureList && (ec.Employee.StartDate.CompareTo(this.CurrentWageCycle.WageDoc.StartDate) < 0 ||
                    ec.Employee.StartDate.CompareTo(this.CurrentWageCycle.WageDoc.EndDate) > 0)) { ec.Employee.StartDate = ""; }
                // When PrintStartDateInInsureList is off, a start date outside the current wage
                // document's range has just been blanked on the shared Employee object itself. The
                // row therefore gets "" and the employee keeps the blank afterwards.
                m.StartDate = ec.Employee.StartDate;
                // An end date is shown only if it is not after this cycle's document end date. A
                // later or empty end date prints as "".
                m.EndDate = ((ec.Employee.EndDate).Empty() ? ""
                    : (ec.Employee.EndDate.CompareTo(ec.WageCycle.WageDoc.EndDate) <= 0 ? ec.Employee.EndDate : ""));
                // Working days are cast to int, so a fractional value is truncated, e.g. 29.6
                // becomes 29.
                m.BmRK = (int)ec.GetValue("BmRK");
                m.BmDR = ec.GetValue("BmDR");
                m.BmDM = ec.GetValue("BmDM");
                m.Bmps = ec.GetValue("Bmps");

                double Dif = 0;
                // With xWithDiff, the monthly difference of "BmJmdm" is added to BmMMB. The other
                // amounts use the GetValue overload that takes xWithDiff.
                if (xWithDiff)
                {
                    Dif = ec.GetDifMonthValue("BmJmdm");
                }
                m.Bmht = ec.GetValue("Bmht", xWithDiff);
                m.BmMMB = ec.GetValue("BmMMB") + Dif;
                m.BmJMDM = ec.GetValue("BmJMDM", xWithDiff);
                m.BmJMKM = ec.GetValue("BmJMKM", xWithDiff);
                m.BmSBS = ec.GetValue("BmSBS", xWithDiff);
                m.BmSK = ec.GetValue("BmSK", xWithDiff);
                m.BmMGP = ec.GetValue("BmMGP", xWithDiff);
                // "Bmskk" is only accumulated into the running sum and is not stored on the row.
                suspendedBmskfSum += ec.GetValue("Bmskk", xWithDiff);
                ds.Add(m);
            }
            // The total adds the three prerequisite sums and the accumulated sum, e.g. 1000 + 300
            // + 200 + 50 = 1550.
            double sumIns = InsNormalLeftSum + InsRightSum + InsHazardLeftSum + suspendedBmskfSum;
            // Reached with no rows only when the prerequisite list was empty, since every cycle
            // otherwise adds a row.
            if (ds.Count <= 0)
                throw new Exception("موردي يافت نشد");
            return new Tuple<IList<CInsureListItem>, double, double>(ds, suspendedBmskfSum, sumIns);
        }

        /// <summary>
        /// گزارش بيمه عمومي 
        /// </summary>
        public async Task<CReport2> RptInsuranceAsync(CWorkShop xWorkshop, string placeCondition, WageParam xInsuranceType, bool orderByEmployeeName, bool xWithDiff
            , string placeConditionTitle, IList<string> optionalColumns = null
            , Tuple<IList<CEmployeeCycle>, double, double, double> prerequisiteTuple = null)
        {
            // The same permission and workshop checks run here before any data work, and again
            // inside RptInsuranceDataAsync.
            IList<string> errorList = new List<string>();
            if (!AccessMgr.Instance().IsPermitted("GET_WAGE_GROUP_REPORTS"))
            {
                errorList.Add("حق دسترسي استخراج گزارشات گروهها براي شما تعريف نشده است");
            }
            if (CWorkShop.GetList(false, null).Count == 0)
            {
                errorList.Add("هيچ كارگاهي تعريف نشده است");
            }

            if (errorList.Count() != 0)
            {
                throw new Exception(string.Join(Environment.NewLine, errorList));
            }

            if (prerequisiteTuple == null)
            {
                prerequisiteTuple = await GetRptInsurancePrerequisiteAsync(xWorkshop, placeCondition, xInsuranceType, orderByEmployeeName, xWithDiff);
            }

            // The tuple is resolved before this call so both methods share one fetch. Item2 of the
            // prerequisite is not read here, because it is already inside sumIns.
            Tuple<IList<CInsureListItem>, double, double> tuple = await RptInsuranceDataAsync(xWorkshop, placeCondition, xInsuranceType, orderByEmployeeName, xWithDiff, prerequisiteTuple);

            double InsRightSum = prerequisiteTuple.Item3;
            double InsHazardLeftSum = prerequisiteTuple.Item4;
            double suspendedBmskfSum = tuple.Item2;
            double sumIns = tuple.Item3;

            CReport2 R = new CReport2("RptInsureList");
            R.ReportTitle = "گزارش بيمه تامين اجتماعي ماه جاري";
            // The built-in title is hidden. The month title instead goes into pageHeader0 row 2 at
            // font 11, and the workshop details go into the column header at font 8.
            R.HasReportTitle = false;
            R.Orientation = StiPageOrientation.Landscape;
            R.TextFont = new Font(R.TextFont.Name, 7, FontStyle.Bold);
            R.ValueFont = new Font(R.ValueFont.Name, 7, FontStyle.Bold);
            // Month and year come from CurrentWageCycle, not from the cycles in the prerequisite
            // tuple.
            string Title1 = ("صورت دستمزد / حقوق و مزاياي ماه " + this.CurrentWageCycle.MonthTitle + " سال " + this.CurrentWageCycle.DocYear);
            CTextCell2 t1 = null;
            t1 = R.AddText("pageHeader0", EReportCellType.Text, Title1, 0, 2, R.PageWidth, ETextAnchor.Text, ContentAlignment.MiddleCenter, false);
            t1.Font = new Font(R.ValueFont.Name, 11, FontStyle.Bold);
            string Title2 = ("شماره كارگاه : " + xWorkshop.WorkShopNo);
            Title2 += ("    نام كارگاه : " + xWorkshop.WorkShopName);
            Title2 += ("    نام كارفرما : " + xWorkshop.EmployerName);
            Title2 += ("    نشاني كارگاه : " + xWorkshop.WorkShopAddress);
            // The contract row number and the place condition title are appended only when they
            // are non-empty.
            if (!xWorkshop.PeymanNo.Empty())
                Title2 += ("    رديف پيمان : " + xWorkshop.PeymanNo);
            Title2 += ("    نام شعبه تامين اجتماعي : " + xWorkshop.InsurerBranchName);
            if (!placeConditionTitle.Empty())
                Title2 += "    " + placeConditionTitle;

            t1 = R.AddText("columnHeader", EReportCellType.Text, Title2, 0, 1, R.PageWidth, ETextAnchor.TextAlignment, ContentAlignment.MiddleCenter, false);
            t1.Font = new Font(R.ValueFont.Name, 8, FontStyle.Bold);
            // Shared width for all the money columns.
            int DecWidth1 = 15;

            R.AddColumn(EReportCellType.Numeric2, "", "رديف", 6, false, "LineNumber", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Text, "", "کد پرسنلي", 11, false, "EmployeeNo", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Text, "", "کد ملي", 17, false, "SSN", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Text, "", "شماره بيمه", 14, false, "InsureNo", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Text, "", "نام خانوادگي ، نام", 24, false, "Name", ContentAlignment.TopRight);
            // Optional columns are matched case-insensitively by name. A null or empty list adds
            // neither, and the other columns keep their fixed order.
            if (optionalColumns?.Any(x => x.ToLower().Equals("bmshl")) == true)
                R.AddColumn(EReportCellType.Text, "", "شغل", 19, false, "BmShl", ContentAlignment.TopRight);
            if (optionalColumns?.Any(x => x.ToLower().Equals("employeetitle")) == true)
                R.AddColumn(EReportCellType.Text, "", "سمت", 19, false, "EmployeeTitle", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Text, "", "تاريخ آغاز به كار", 16, false, "StartDate", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Text, "", "تاريخ ترك كار", 16, false, "EndDate", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Numeric2, "", "روز كاركرد", 7, false, "BmRK", ContentAlignment.TopRight);
            R.AddColumn(EReportCellType.Numeric, "", "دستمزد روزانه", DecWidth1, false, "BmDR", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "پايه سنوات ماهانه", DecWidth1, false, "BmpsMah", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "دستمزد ماهانه", DecWidth1, false, "BmDM", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "مزاياي ماهانه مشمول", DecWidth1, false, "BmMMB", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "حق تاهل ماهانه", DecWidth1, false, "Bmht", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "دستمزد و مزاياي مشمول", DecWidth1, false, "BmJMDM", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "مشمول و غير مشمول", DecWidth1, false, "BmJMKM", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "سهم بيمه شده", DecWidth1, false, "BmSBS", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "ساير كسور", DecWidth1, false, "BmSK", ContentAlignment.TopRight, false, true);
            R.AddColumn(EReportCellType.Numeric, "", "قابل پرداخت", DecWidth1, false, "BmMGP", ContentAlignment.TopRight, false, true);

            #region Groups

            #region Group 1
            // The footer holds four label/value pairs on rows 2 to 5, with the label at x 60
            // (width 38) and the value at x 40 (width 18). Values are formatted with fnts and set
            // not to wrap but to shrink to fit.
            t1 = R.AddText("reportFooter", EReportCellType.Text, "بيمه 20% سهم كارفرما", 60, 2, 38, ETextAnchor.TextAlignment, ContentAlignment.MiddleLeft, false);
            t1.Font = R.ValueFont;
            t1 = R.AddText("reportFooter", EReportCellType.Text, InsRightSum.fnts(), 40, 2, 18, ETextAnchor.TextAlignment, ContentAlignment.MiddleRight, true);
            t1.Font = R.ValueFont;
            t1.WordWrap = false;
            t1.ShrinkFontToFit = true;
            // With BmskfExemption set, the first footer value is drawn in red.
            if (BmskfExemption)
                t1.TextBrush = new StiSolidBrush(Color.Red);
            #endregion
            #region Group 2
            t1 = R.AddText("reportFooter", EReportCellType.Text, "بيمه 3% بيكاري", 60, 3, 38, ETextAnchor.TextAlignment, ContentAlignment.MiddleLeft, false);
            t1.Font = R.ValueFont;
            t1 = R.AddText("reportFooter", EReportCellType.Text, InsHazardLeftSum.fnts(), 40, 3, 18, ETextAnchor.TextAlignment, ContentAlignment.MiddleRight, true);
            t1.Font = R.ValueFont;
            t1.WordWrap = false;
            t1.ShrinkFontToFit = true;
            #endregion
            #region Group 3
            t1 = R.AddText("reportFooter", EReportCellType.Text, "بيمه 4% مشاغل زيان آور", 60, 4, 38, ETextAnchor.TextAlignment, ContentAlignment.MiddleLeft, false);
            t1.Font = R.ValueFont;
            // The third footer row shows the "Bmskk" sum returned by RptInsuranceDataAsync.
            t1 = R.AddText("reportFooter", EReportCellType.Text, suspendedBmskfSum.fnts(), 40, 4, 18, ETextAnchor.TextAlignment, ContentAlignment.MiddleRight, true);
            t1.Font = R.ValueFont;
            t1.WordWrap = false;
            t1.ShrinkFontToFit = true;
            #endregion
            #region Group 4
            t1 = R.AddText("reportFooter", EReportCellType.Text, "كل بيمه", 60, 5, 38, ETextAnchor.TextAlignment, ContentAlignment.MiddleLeft, false);
            t1.Font = R.ValueFont;
            // The last row shows the combined total computed in RptInsuranceDataAsync.
            t1 = R.AddText("reportFooter", EReportCellType.Text, sumIns.fnts(), 40, 5, 18, ETextAnchor.TextAlignment, ContentAlignment.MiddleRight, true);
            t1.Font = R.ValueFont;
            t1.WordWrap = false;
            t1.ShrinkFontToFit = true;
            #endregion

            #endregion
            // The rows from RptInsuranceDataAsync feed the columns added above by property name.
            R.DataSource = tuple.Item1;
            return R;
        }
    }
}
