/*
 * Builds the wage module's loan, end-of-employment and unbalanced-document reports, and imports
 * employee details from a tax export, all as members of the manager class. Each report is a pair
 * of methods. A *Data method queries persistent objects and returns a list. A builder method takes
 * that list, or fetches it when the caller passes none, then sets up a CReport2 with groups,
 * columns and bound field names and assigns the list as its data source. The two due reports key
 * on the current wage cycle's year and month. A control method turns the unbalanced-document check
 * into a status tuple.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Drawing;
using Solvorio.Common;
using Solvorio.Tree;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Resource;

using Solvorio.Kernel;

namespace Solvorio.Human
{
    public partial class CHumanMgr : IMgr
    {
        #region RptRemainDebts

        /// <summary>
        /// Passes its arguments straight to CWageDebt.GetRemainList, but in a different order: the
        /// two flags come before the dates there. Keep that order if the signature changes.
        /// </summary>
        public IList<CRptRemainDebtItem> RptRemainDebtsData(string xStartDate, string xEndDate, bool xIsRemainOnly, bool xIsGroupByTitle, bool xIsRemainToCurrentMonth, CAccount xDebtAccount, bool xIsDiffOnly)
        { return CWageDebt.GetRemainList(xIsRemainOnly, xIsGroupByTitle, xStartDate, xEndDate, xIsRemainToCurrentMonth, xDebtAccount, xIsDiffOnly); }

        public CReport2 RptRemainDebts(string xStartDate, string xEndDate, bool xIsRemainOnly, bool xIsGroupByTitle, bool xIsRemainToCurrentMonth, CAccount xDebtAccount, bool xIsDiffOnly, string xTitle, IList<CRptRemainDebtItem> xData = null)
        {
            // A null list and an empty list are treated the same, so both trigger a fresh query. A
            // caller cannot force an empty report by passing an empty list.
            if (xData == null || xData.Count == 0) xData = CWageDebt.GetRemainList(xIsRemainOnly, xIsGroupByTitle, xStartDate, xEndDate, xIsRemainToCurrentMonth, xDebtAccount, xIsDiffOnly);
            CReport2 r = new CReport2("WageReports") { Alignment = EAlignment.Horizontal, ReportTitle = xTitle };
            r.SetHeaderFont(FontSize.VerySmall);
            r.SetBodyFont(FontSize.VerySmall);
            // When grouping by loan title, the group carries DebtTitleTitle as its caption. The
            // per-row loan title column further down is therefore added only when not grouping.
            if (xIsGroupByTitle)
            {
                r.AddGroup("DebtTitleID", "DebtTitleTitle", true, true);
                // The title group is the only group added here, so index 0 refers to it.
                r.PagingGroupIndex = 0;
            }

            string sTmp = "";
            // The subtitle is built only for the "remain up to current month" mode. It names the
            // current wage cycle's month title and year.
            if (xIsRemainToCurrentMonth)
            {
                CWageCycle c = Instance().CurrentWageCycle;
                sTmp = sTmp + " تا " + c.MonthTitle + " ماه " + c.DocYear.ToString();
            }
            // The header text row is added only when the subtitle is non-empty. Otherwise the
            // report starts directly with the column headings.
            if (!CalrenorOther.Empty(sTmp)) { r.AddText("columnHeader", EReportCellType.Text, sTmp, 0, 1, r.PageWidth, ETextAnchor.BottomRight, ContentAlignment.TopCenter); }

            r.AddColumn(EReportCellType.Value, "", "رديف", 8, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Value, "", "كد پرسنلي", 14, false, "EmployeeNo", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Value, "", "كد تفصيلي", 14, false, "SubSbCode", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "نام خانوادگي و نام", 35, true, "Name", ContentAlignment.TopRight, false, false, EAggType.None);
            if (!xIsGroupByTitle) r.AddColumn(EReportCellType.Text, "", "نوع وام", 25, true, "DebtTitleTitle", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "تاريخ پرداخت", 16, false, "PayDate", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "تاريخ شروع", 16, false, "StartDate", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مبلغ وام", 20, false, "Amount", ContentAlignment.TopRight, true, true, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "پرداختي", 20, false, "TempPayed", ContentAlignment.TopRight, true, true, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مانده", 20, false, "TempRemain", ContentAlignment.TopRight, true, true, EAggType.None);
            // The extra remain column appears only when an account is given. Its caption is that
            // account's name under a shared upper header, and it binds to the AccRemain field of
            // each item.
            if (xDebtAccount != null) r.AddColumn(EReportCellType.Amount, "مانده", xDebtAccount.Name, 20, false, "AccRemain", ContentAlignment.TopRight, true, true, EAggType.None);

            r.DataSource = xData;
            return r;
        }

        #endregion

        #region RptDueByEmployee

        public IList<CDueByEmpItem> RptDueByEmployeeData(int xStartNo, int xEndNo)
        {
            CWageCycle c = Instance().CurrentWageCycle;
            // Packs the current cycle into the numeric form used by DueDate: a four-digit year
            // followed by a two-digit month. For example, year 1234 and month 7 give "123407",
            // then 123407.
            int n = CalrenorOther.Val(CalrenorString.StrZero(c.DocYear, 4) + CalrenorString.StrZero(c.DocMonth, 2));
            // The condition keeps debts whose employee number falls within the range and that have
            // at least one due in month n. Rows are ordered by employee number, then debt ID.
            // SelectMany then keeps only that month's dues, so a debt with two dues in the month
            // yields two rows. Remain is computed per row from the cycle's year and month.
            var l = CPersistable.GetXList<CWageDebt>(Condition.Merge(Condition.MakeNumeric("{0}.Employee.EmployeeNo", xStartNo, xEndNo), Condition.Exists<CWageDue>("{0}.Debt", "{0}.DueDate=" + n.ToString(), "{0}", "")) + " order by {0}.Employee.EmployeeNo, {0}.ID").SelectMany(d => d.Dues.Where(u => u.DueDate == n))
            .Select(d => new CDueByEmpItem()
            {
                EmployeeNo = d.Debt.Employee.EmployeeNo,
                EmployeeSubSbCode = d.Debt.Employee.SubSbCode,
                EmployeeName = d.Debt.Employee.LName + "، " + d.Debt.Employee.FName,
                DebtID = d.Debt.DebtTitleID,
                DebtName = d.Debt.DebtTitleTitle,
                DebtAmount = d.Debt.Amount,
                DueAmount = d.Amount,
                Remain = d.Debt.GetRemain(c.DocYear, (int)c.DocMonth)
            });
            if (l == null) { return null; }
            return l.ToList();
        }

        public CReport2 RptDueByEmployee(int xStartNo, int xEndNo, IList<CDueByEmpItem> xData = null)
        {
            // Same fallback as the other builders: a null or empty list is replaced by a fresh
            // query over the same employee range.
            if (xData == null || xData.Count == 0) xData = RptDueByEmployeeData(xStartNo, xEndNo);
            CWageCycle c = Instance().CurrentWageCycle;
            string reportTitle = "ليست اقساط و مانده وام پرسنل در " + c.MonthTitle + " ماه " + c.DocYear.ToString();
            CReport2 r = new CReport2("WageReports"); r.ReportTitle = reportTitle;
            // Rows are grouped per employee number, with no group caption. The employee is instead
            // shown by the column-header value bound to EmployeeTitleSubSb, so the data list comes
            // in employee order from the query.
            r.AddGroup("EmployeeNo", "", true, true);
            r.AddValue("columnHeader", EReportCellType.Text, "EmployeeTitleSubSb", 0, 1, r.PageWidth, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            r.AddColumn(EReportCellType.Value, "", "رديف", 15, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "عنوان وام", 60, false, "DebtName", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مبلغ وام", 35, false, "DebtAmount", ContentAlignment.TopRight, false, true, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مبلغ قسط", 35, false, "DueAmount", ContentAlignment.TopRight, false, true, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مانده وام", 35, false, "Remain", ContentAlignment.TopRight, false, true, EAggType.None);
            r.DataSource = xData;
            r.SetColumnsSizeByPageSize();
            return r;
        }

        #endregion


        #region RptDueByDebt

        public IList<CDueByDebtItem> RptDueByDebtData(int xStartNo, int xEndNo, int xWageDebtTitleID)
        {
            CWageCycle c = Instance().CurrentWageCycle;
            int n = CalrenorOther.Val(CalrenorString.StrZero(c.DocYear, 4) + CalrenorString.StrZero(c.DocMonth, 2));
            // Same month filter and row expansion as the per-employee query, plus a filter on one
            // loan title ID. The ordering is by title ID, then employee number, which matches the
            // DebtID grouping in the report builder.
            var l = CPersistable.GetXList<CWageDebt>(Condition.Merge(Condition.MakeNumeric("{0}.Employee.EmployeeNo", xStartNo, xEndNo), Condition.MakeNumeric("{0}.DebtTitle", xWageDebtTitleID), Condition.Exists<CWageDue>("{0}.Debt", "{0}.DueDate=" + n.ToString(), "{0}", "")) + " order by {0}.DebtTitle.ID, {0}.Employee.EmployeeNo").SelectMany(d => d.Dues.Where(u => u.DueDate == n))
            .Select(d => new CDueByDebtItem()
            {
                EmployeeNo = d.Debt.Employee.EmployeeNo,
                EmployeeSubSbCode = d.Debt.Employee.SubSbCode,
                EmployeeName = d.Debt.Employee.LName + "، " + d.Debt.Employee.FName,
                DebtID = d.Debt.DebtTitleID,
                DebtName = d.Debt.DebtTitleTitle,
                DebtAmount = d.Debt.Amount,
                DueAmount = d.Amount,
                Remain = d.Debt.GetRemain(c.DocYear, (int)c.DocMonth)
            });
            if (l == null) { return null; }
            return l.ToList();
        }

        public CReport2 RptDueByDebt(int xStartNo, int xEndNo, int xWageDebtTitleID, IList<CDueByDebtItem> xData = null)
        {
            if (xData == null || xData.Count == 0) xData = RptDueByDebtData(xStartNo, xEndNo, xWageDebtTitleID);
            CWageCycle c = Instance().CurrentWageCycle;
            string reportTitle = "ليست اقساط و مانده وامها در " + c.MonthTitle + " ماه " + c.DocYear.ToString();
            CReport2 r = new CReport2("WageReports"); r.ReportTitle = reportTitle;
            // One group per loan title ID. The header row shows DebtName, so the columns below
            // repeat only the employee and amount fields.
            r.AddGroup("DebtID", "", true, true);
            r.AddValue("columnHeader", EReportCellType.Text, "DebtName", 0, 1, r.PageWidth, ETextAnchor.BottomRight, ContentAlignment.MiddleRight, false, true);
            r.AddColumn(EReportCellType.Value, "", "رديف", 15, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Value, "", "كد پرسنلي", 20, false, "EmployeeNo", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Value, "", "تفصيلي", 20, false, "EmployeeSubSbCode", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "نام خانوادگي ، نام ", 50, false, "EmployeeName", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مبلغ وام", 35, false, "DebtAmount", ContentAlignment.TopRight, false, true, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مبلغ قسط", 35, false, "DueAmount", ContentAlignment.TopRight, false, true, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "مانده وام", 35, false, "Remain", ContentAlignment.TopRight, false, true, EAggType.None);
            r.DataSource = xData;
            r.SetColumnsSizeByPageSize();
            return r;
        }

        #endregion

        #region RptExp

        public IList<CEmployee> RptEmployeeEndDateData(int xStartNo, int xEndNo, string xStartDate, string xEndDate)
        {
            // The session is opened only for this query. The finally block closes it whether the
            // query succeeds, returns null or throws.
            DBSession s = new DBSession(false, true);
            try
            {
                // The base condition selects employees that have an end date. IsNull makes a null
                // EndDate compare as empty, so such employees are excluded too.
                string sCond = "IsNull(e.EndDate,'')<>''";
                // The employee-number range is applied only if at least one bound is non-zero.
                // With both at zero, all numbers pass.
                if (xStartNo != 0 || xEndNo != 0) { sCond = Condition.Merge(sCond, Condition.MakeNumeric("e.EmployeeNo", xStartNo, xEndNo)); }
                // The end-date range is added when either date is given. The two bounds go to
                // Condition.Make, which receives the empty one as well.
                if (!CalrenorOther.Empty(xStartDate) || !CalrenorOther.Empty(xEndDate)) { sCond = Condition.Merge(sCond, Condition.Make("e.EndDate", xStartDate, xEndDate)); }
                // The query text is built from the merged conditions and sorted by employee
                // number. Its untyped result is cast to CEmployee afterwards.
                IList l = s.GetList("From CEmployee e Where " + sCond + " Order By EmployeeNo");
                if (l == null) return null;
                return l.Cast<CEmployee>().ToList();
            }
            finally { s.Close(); }
        }

        public CReport2 RptEmployeeEndDate(int xStartNo, int xEndNo, string xStartDate, string xEndDate, bool xPrintBank, bool xPrintAccountNo, IList<CEmployee> xData = null)
        {
            if (xData == null || xData.Count == 0) xData = RptEmployeeEndDateData(xStartNo, xEndNo, xStartDate, xEndDate);
            CReport2 r = new CReport2();
            r.ReportTitle = "گزارش پايان كار پرسنل";
            int n = 0;
            string s = "";
            // Each non-zero number or non-empty date adds its own phrase. For example, start 10
            // and end 50 give a "from number 10" phrase followed by a "to number 50" phrase, which
            // becomes the subtitle.
            if (xStartNo != 0) s = s + " از شماره پرسنلي " + xStartNo.ToString();
            if (xEndNo != 0) s = s + " تا شماره پرسنلي " + xEndNo.ToString();
            if (!CalrenorOther.Empty(xStartDate)) s = s + " از تاريخ " + xStartDate;
            if (!CalrenorOther.Empty(xEndDate)) s = s + " تا تاريخ " + xEndDate;
            // n goes from 0 to 1 here, so the filter text sits in header row 1.
            if (s != null) { r.AddText("columnHeader", EReportCellType.Text, s, 0, ++n, r.PageWidth, ETextAnchor.BottomRight, ContentAlignment.TopCenter);}
            r.AddColumn(EReportCellType.Value, "", "رديف", 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "شماره", 14, false, "EmployeeNo", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "نام و نام خانوادگي", 50, true, "FullName", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "تاريخ شروع كار", 25, false, "StartDate", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "تاريخ پايان كار", 25, false, "EndDate", ContentAlignment.TopRight, false, false, EAggType.None);
            // The bank account type and account number columns are optional and independent.
            // Either, both or neither can be printed.
            if (xPrintBank) r.AddColumn(EReportCellType.Text, "", "نوع حساب بانکي", 30, false, "AccountTypeTitle", ContentAlignment.TopRight, false, false, EAggType.None);
            if (xPrintAccountNo) r.AddColumn(EReportCellType.Text, "", "شماره حساب بانکي", 40, false, "AccountNo", ContentAlignment.TopRight, false, false, EAggType.None);
            r.DataSource = xData;
            return r;
        }

        #endregion

        #region RptChkEmpGenLd

        public async Task<IList<CRptChkEmpGenLdItem>> RptEmployeeWithUnbalancedDocDataAsync()
        {
            try
            {
                // Reloads the current wage cycle by its ID before running CheckSubSbGenerateGenLd,
                // so the check runs on a freshly loaded object. Any failure is rethrown as a new
                // exception that carries only the original message.
                CWageCycle co = await CPersistable.GetXAsync<CWageCycle>(CurrentWageCycle.ID);
                return co.CheckSubSbGenerateGenLd();
            }
            catch (Exception ex) { throw new Exception(ex.Message); ; }
        }

        public async Task<CReport2> RptEmployeeWithUnbalancedDocAsync(IList<CRptChkEmpGenLdItem> data = null)
        {
            // Unlike the other builders, only a null list triggers a fetch. An empty list passed
            // in produces an empty report.
            if (data == null) data = await RptEmployeeWithUnbalancedDocDataAsync();
            CReport2 r = new CReport2("WageReports"); r.ReportTitle = "گزارش پرسنل با سند غير موازنه در " + CurrentWageDocTitle;
            r.SetHeaderFont(FontSize.Small);
            r.SetBodyFont(FontSize.Smaller);
            // Rows are grouped by the nested employee number, captioned with the employee's number
            // and name, and paged on that group.
            r.AddGroup("Employee.EmployeeNo", "Employee.EmployeeNoName", true, true);
            r.PagingGroupIndex = 0;

            r.AddColumn(EReportCellType.Value, "", "رديف", 12, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Value, "", "کد حساب", 15, false, "GenLdItem.Account.Code", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "شرح حساب", 40, true, "GenLdItem.Account.Name", ContentAlignment.TopRight, false, false, EAggType.None);
            // The place, cost-center and project columns each appear only when the kernel
            // manager's matching Use flag is on. The report's column count therefore varies with
            // those settings.
            if (CKernelMgr.Instance().UsePlace) r.AddColumn(EReportCellType.Value, "", "محل", 15, false, "GenLdItem.PlaceCode", ContentAlignment.TopRight, false, false, EAggType.None);
            if (CKernelMgr.Instance().UseCenter) r.AddColumn(EReportCellType.Value, "", "مرکز‌هزينه", 15, false, "GenLdItem.CenterCode", ContentAlignment.TopRight, false, false, EAggType.None);
            if (CKernelMgr.Instance().UseProject) r.AddColumn(EReportCellType.Value, "", "پروژه", 15, false, "GenLdItem.ProjectCode", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Text, "", "شرح آرتيکل", 40, true, "GenLdItem.Dsc", ContentAlignment.TopRight, false, false, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "بدهكار".Translate(), 22, false, "GenLdItem.Debit", ContentAlignment.TopRight, true, true, EAggType.None);
            r.AddColumn(EReportCellType.Amount, "", "بستانكار".Translate(), 22, false, "GenLdItem.Credit", ContentAlignment.TopRight, true, true, EAggType.None);

            r.DataSource = data;
            return r;
        }

        public async Task<Tuple<string, bool, bool, IList<CRptChkEmpGenLdItem>>> CtrlWithEmployeeSubSbAsync()
        {
            try
            {
                IList<CRptChkEmpGenLdItem> data = await RptEmployeeWithUnbalancedDocDataAsync();
                // The tuple holds the message, a success flag, a flag for whether unbalanced rows
                // exist, and those rows. No rows means success with no data attached.
                if (data.Count == 0)
                {  return new Tuple<string, bool, bool, IList<CRptChkEmpGenLdItem>>("کنترل با موفقيت انجام شد", true, false, null); }
                else
                {
                    // When rows exist, success is false, the data flag is true and the rows are
                    // attached so the caller can build the report from them without querying
                    // again.
                    return new Tuple<string, bool, bool, IList<CRptChkEmpGenLdItem>>("مقادير جمع بدهکار و بستانکار برابر نيست", false, true, data);
                }

            }
            catch (Exception e) { return new Tuple<string, bool, bool, IList<CRptChkEmpGenLdItem>>(e.Message, false, false, null); }
        }

        #endregion

        #region ReadEmployeeFromTaxFile

        /// <summary>
        /// لیست اطلاعات پرسنل را از فایل‌های خروجی سال مالیاتی دریافت می‌کند
        /// </summary>
        public int ReadEmployeeFromTaxFile(string[] lines)
        {
            // Fields are split on commas only. A line whose fields contain extra commas therefore
            // fails the field-count check below and is skipped.
            char[] cSplit = new char[] { ',' };
            int iCountLine = 0;
            int iCountEmployee = 0;

            // The valid codes of each parameter list are loaded once before the loop. A code from
            // the file is applied only if it appears in the matching list.
            IList<int> degreeCodes = WageParam.GetParamIndexes("Degrees");
            IList<int> employmentTypeCodes = WageParam.GetParamIndexes("EmploymentTypes2");
            IList<int> contractTypeCodes = WageParam.GetParamIndexes("ContractTypes");
            IList<int> statusCodes = WageParam.GetParamIndexes("EmployeeStatuses");
            foreach (string line in lines)
            {
                try
                {
                    // The counter increases for every line, including skipped ones. The error
                    // message's line number therefore matches the line's 1-based position in the
                    // input.
                    iCountLine = iCountLine + 1;
                    string[] sAr = line.Split(cSplit);
                    // Any line that does not split into exactly 23 fields is silently skipped and
                    // not counted as an employee.
                    if (sAr.Length != 23) continue;
                    int foreignCode = CalrenorOther.Val(sAr[0]);
                    string ssn = sAr[2]; string firstName = sAr[3]; string lastName = sAr[4]; int countryCode = CalrenorOther.Val(sAr[5]);
                    string employeeNo = sAr[6]; int degreeCode = CalrenorOther.Val(sAr[7]); string titleName = sAr[8];
                    string insureNo = sAr[11]; string postalCode = sAr[12]; string address = sAr[13]; string startDate = CalrenorDateTime.CorrectDate(sAr[14]);
                    int employmentTypeCode = CalrenorOther.Val(sAr[15]); string placeName = sAr[16]; int contractTypeCode = CalrenorOther.Val(sAr[18]);
                    int statusCode = CalrenorOther.Val(sAr[20]); string mobile = sAr[21]; string email = sAr[22];

                    // An existing employee is looked up first by SSN, then by insurance number,
                    // then by numeric employee number. Lines matching none of these change
                    // nothing; new employees are never created.
                    CEmployee e = CEmployee.LoadBySSN(ssn);
                    if (e == null) e = CEmployee.LoadByInsureNo(insureNo);
                    if (e == null) e = CEmployee.LoadByNo(CalrenorOther.Val(employeeNo));
                    if (e != null)
                    {
                        iCountEmployee = iCountEmployee + 1;
                        // Text fields are filled only when the employee's value is empty and the
                        // file's value is not, so existing data is never overwritten.
                        if (e.FName.Empty() && !firstName.Empty()) e.FName = firstName;
                        if (e.LName.Empty() && !lastName.Empty()) e.LName = lastName;
                        // The foreign flag is always overwritten: it is true only when the first
                        // field equals 2.
                        e.Foreign = foreignCode == 2;
                        // The country name is set only when empty. Code 103 maps to a fixed name,
                        // and any other code leaves it empty.
                        if (e.CountryName.Empty()) e.CountryName = countryCode == 103 ? "ايران" : "";
                        if (e.Degree == null && degreeCodes.Contains(degreeCode)) e.Degree = WageParam.Get("Degrees", degreeCode);
                        if (e.InsureNo.Empty() && !insureNo.Empty()) e.InsureNo = insureNo;
                        if (e.PostalCode.Empty() && !postalCode.Empty()) e.PostalCode = postalCode;
                        if (e.Address.Empty() && !address.Empty()) e.Address = address;
                        if (e.StartDate.Empty() && !startDate.Empty()) e.StartDate = startDate;
                        if (e.EmploymentType2 == null && employmentTypeCodes.Contains(employmentTypeCode)) e.EmploymentType2 = WageParam.Get("EmploymentTypes2", employmentTypeCode);
                        // The place is looked up by name and created with a newly generated code
                        // if it does not exist yet. Unlike most fields, it is assigned to the
                        // employee on every matched line.
                        CEmployeePlace ep = CTree<CEmployeePlace>.GetByName(placeName);
                        if (ep == null) { ep = new CEmployeePlace(); ep.Name = placeName; ep.Code = CTree<CEmployeePlace>.GetNewCode(ep, null); ep.Save(); }
                        e.EmployeePlace = ep;
                        if (e.ContractType == null && contractTypeCodes.Contains(contractTypeCode)) e.ContractType = WageParam.Get("ContractTypes", contractTypeCode);
                        if (e.EmployeeStatus == null && statusCodes.Contains(statusCode)) e.EmployeeStatus = WageParam.Get("EmployeeStatuses", statusCode);
                        if (e.Mobile.Empty() && !mobile.Empty()) e.Mobile = mobile;
                        if (e.Email.Empty() && !email.Empty()) e.Email = email;

                        // The employee is saved before the title and cycle updates. If a later
                        // step throws, this save has already been made when the wrapped exception
                        // ends the import.
                        e.Save(false, false, false, false);
                        CEmployeeTitle employeeTitle = CEmployeeTitle.GetByTitle(titleName);
                        // A missing job title is created with the current highest code plus one.
                        // For example, with a maximum code of 12, the new title gets 13.
                        if (employeeTitle == null) { employeeTitle = new CEmployeeTitle(); employeeTitle.Title = titleName; employeeTitle.Code = CEmployeeTitle.GetMaxCode() + 1; employeeTitle.Save(); }
                        // The title is stored on the employee's record for the current wage cycle,
                        // and only when such a record exists.
                        CEmployeeCycle employeeCycle = e.GetEmployeeCycle(Instance().CurrentWageCycle);
                        if (employeeCycle != null) { employeeCycle.EmployeeTitle = employeeTitle; employeeCycle.Save(); }

                    }
                }
                catch (Exception exp) { throw new Exception("خطا در خط " + iCountLine.ToString() + CalrenorOther.newline + exp.Message); }

            }
            // Returns the number of lines that matched an existing employee. An employee matched
            // on several lines is counted each time.
            return iCountEmployee;
        }

        #endregion
    }
}
