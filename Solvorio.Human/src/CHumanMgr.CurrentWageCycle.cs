using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.Human
{
    public partial class CHumanMgr : IMgr
    {
        public void CheckEmployeeCycles(IList<CEmployee> xEmployees, DBSession dbs, bool xFromCurrentMonth = false)
        {
            if (xEmployees == null || !xEmployees.Any())
                return;

            // Employees are grouped by group ID so that each group's cycles are matched only
            // against that group's employees.
            var lEmpsByGroup = xEmployees.GroupBy(e => e.EmployeeGroup.ID).ToList();

            var lWS = CWorkShop.GetList(dbs);
            // A workshop is assigned only when exactly one exists; with none or several, new
            // cycles get no workshop.
            var lWSObj = lWS.Count == 1 ? lWS.First() : null;

            // With xFromCurrentMonth the cycles are limited to year*100+month at or after the
            // current document, e.g. 140205 and later when the current month is 140205; if there
            // is no current document the bound is 0 and every cycle qualifies.
            var lWC = CPersistable.GetList<CWageCycle>(dbs,
                Condition.Merge(xFromCurrentMonth ? Condition.MakeNumericGreaterThanOrEqual("{0}.WageDoc.Year*100+{0}.WageDoc.Month", CurrentWageDoc?.YearMonth ?? 0) : "",
                 Condition.MakeInNumeric("{0}.EmployeeGroup", lEmpsByGroup.Select(g => g.Key))) + " order by {0}.WageDoc.Year*100+{0}.WageDoc.Month");

            foreach (var empg in lEmpsByGroup)
            {
                foreach (var wc in lWC.Where(wc => wc.EmployeeGroup.ID == empg.Key))
                {
                    var lEmps = empg.Where(e => e.EmployeeGroup.ID == wc.EmployeeGroup.ID).ToList();

                    // The IDs of employees who already have a cycle in this wage document are read
                    // in one query, so existing records are never duplicated.
                    var wcEmployeeIDs = CPersistable.GetList<int, CEmployeeCycle>(dbs, new QueryParam()
                    {
                        Select = "distinct {0}.Employee.ID",
                        Condition = Condition.Merge("{0}.WageCycle.WageDoc=" + wc.WageDoc.ID, Condition.MakeInNumeric("{0}.Employee", lEmps))
                    });

                    var lNewEmps = lEmps.Where(e => !wcEmployeeIDs.Contains(e.ID)).ToList();

                    foreach (var emp in lNewEmps)
                    {
                        var empc = CEmployeeCycle.New();
                        empc.WorkShop = lWSObj;
                        // The cycle is linked to both its employee and its wage cycle before it is
                        // saved, so both sides of the relation are set when it is written.
                        emp.AddEmployeeCycle(empc);
                        wc.AddNewEmployeeCycle(empc);
                        empc.Save(dbs);
                    }
                }
            }

        }

        #region CurrentWageCycle

        public event CommonEventHandler CurrentWageCycleChanged;
        public void InvokeCurrentWageCycleChanged(object s, CommonEventArgs e)
        {
            CurrentWageCycleChanged?.Invoke(s, e);
        }

        public string CurrentWageDocTitle => "ماه جاري".Translate() + " : " + (CurrentWageDoc == null ? "-" : CurrentWageDoc.Title);

        public string CurrentWageCycleTitle => "گروه جاري".Translate() + " : " + (CurrentWageCycle == null ? "-" : CurrentWageCycle.EmployeeGroupTitle);

        public string CurrentWageCycleTitle2 => "ماه جاري".Translate() + " : " + CurrentWageCycle?.Title2;

        public int CurrentWageCycleID
        {
            get => CurrentWageCycle?.ID ?? 0;
            set
            {
                // Zero, negative or unchanged IDs are ignored, so this setter never clears the
                // current cycle.
                if (value <= 0 || CurrentWageCycleID == value)
                    return;
                CurrentWageCycle = CPersistable.GetX<CWageCycle>(value);
            }
        }

        public CWageCycle CurrentWageCycle
        {
            get
            {
                var username = AccessMgr.Instance().CurrentUser?.LoginName;
                if (username.Empty())
                    return null;

                var lEG = CEmployeeGroup.GetPermittedList();
                if (lEG == null || !lEG.Any())
                    return null;

                // The cached value is tied to a login name so a cached cycle is not served to a
                // different user who shares the same context.
                Tuple<string, CWageCycle> obj = AccessMgr.Instance().GetCurrent<Tuple<string, CWageCycle>>("CurrentWageCycle");

                if (obj != null && obj.Item1 == username)
                {
                    // A cached cycle is reused only if its group is still permitted for this user;
                    // otherwise it is looked up again.
                    if (obj.Item2?.EmployeeGroup != null && lEG.Any(x => x.ID == obj.Item2.EmployeeGroup.ID))
                        return obj.Item2;
                }

                CWageCycle lResult = null;
                // The saved per-user ID is tried first, but only within the permitted groups.
                int lID = CalrenorOther.Val(UserParam.GetUserParam("CurrentWageCycleID", username));
                if (lID > 0)
                    lResult = CPersistable.Get<CWageCycle>(Condition.Merge(Condition.MakeNumeric("{0}", lID), Condition.MakeInNumeric("{0}.EmployeeGroup", lEG)));

                // If there is no saved ID, or it points outside the permitted groups, the newest
                // cycle (highest ID) of a permitted group is used instead.
                if (lResult == null)
                    lResult = CPersistable.Get<CWageCycle>(Condition.MakeInNumeric("{0}.EmployeeGroup", lEG) + " order by {0}.ID desc");

                // The resolved cycle is cached even when it is null, so the next read reuses that
                // result while the user and groups stay the same.
                AccessMgr.Instance().SetCurrent("CurrentWageCycle", new Tuple<string, CWageCycle>(username, lResult));
                return lResult;

            }
            set
            {
                var username = AccessMgr.Instance().CurrentUser?.LoginName;
                if (username.Empty())
                    return;
                var old = AccessMgr.Instance().GetCurrent<Tuple<string, CWageCycle>>("CurrentWageCycle");
                AccessMgr.Instance().SetCurrent("CurrentWageCycle", new Tuple<string, CWageCycle>(username, value));
                UserParam.SetUserParam("CurrentWageCycleID", value?.ID.ToString(), username);
                // Change handlers run only when the user or the cycle ID actually changes, so
                // setting the same cycle again does not reload wage items.
                if (old?.Item1 != username || old?.Item2?.ID != value?.ID)
                {
                    WageItemsModified();
                    InvokeCurrentWageCycleChanged(this, null);
                }
            }
        }

        /// <summary>
        /// This sets the cache and the stored ID for the given user without raising the change
        /// event or reloading wage items.
        /// </summary>
        public void SessionCurrentWageCycle(CWageCycle sessionWageDoc, string CurrentUserLoginName)
        {
            AccessMgr.Instance().SetCurrent("CurrentWageCycle", new Tuple<string, CWageCycle>(CurrentUserLoginName, sessionWageDoc));
            UserParam.SetUserParam("CurrentWageCycleID", sessionWageDoc?.ID.ToString(), CurrentUserLoginName);
        }

        public bool CurrentWageCycleEditable => CurrentWageCycle?.Editable ?? false;

        public bool CurrentWageDocIsDiff => CurrentWageDoc?.IsDiff ?? false;

        /// <summary>
        /// Checks the document before the cycle, so the message names the first value that is
        /// missing.
        /// </summary>
        public Tuple<bool, string> CheckCurrent()
        {
            if (CurrentWageDoc == null)
                return Tuple.Create(false, "ماه جاري نامشخص است".Translate());
            if (CurrentWageCycle == null)
                return Tuple.Create(false, "گروه پرسنلي جاري نامشخص است".Translate());
            return Tuple.Create<bool, string>(true, null);
        }

        public Tuple<bool, string> CheckCurrentIsDiff()
        {
            var xRes = CheckCurrent();
            if (xRes.Item1 && !CurrentWageDocIsDiff)
                return Tuple.Create(false, "اين گزينه تنها براي ماه تعديل مجاز مي باشد".Translate());
            return xRes;
        }

        public Tuple<bool, string> CheckCurrentIsNotDiff()
        {
            var xRes = CheckCurrent();
            if (xRes.Item1 && CurrentWageDocIsDiff)
                return Tuple.Create(false, "اين گزينه براي ماه تعديل مجاز نمي باشد".Translate());
            return xRes;
        }

        public Tuple<bool, string> CheckCurrentEditable()
        {
            var xRes = CheckCurrent();
            if (xRes.Item1 && !CurrentWageCycleEditable)
                return Tuple.Create(false, ReadOnlyMessage);
            return xRes;

        }

        /// <summary>
        /// The month check comes before the editable check, so an adjustment month reports the
        /// month message even when it is also read-only.
        /// </summary>
        public Tuple<bool, string> CheckCurrentIsNotDiffAndEditable()
        {
            var xRes = CheckCurrentIsNotDiff();
            if (xRes.Item1 && !CurrentWageCycleEditable)
                return Tuple.Create(false, ReadOnlyMessage);
            return xRes;
        }

        public CWageDoc CurrentWageDoc => CurrentWageCycle?.WageDoc;

        #endregion

        public IList<CEmployee> GetEmployees(string xCondition = "")
        {
            return CPersistable.GetList<CEmployee>(new QueryParam()
            {
                Join = $"left join fetch {{0}}.{nameof(CEmployee.Person)} left join fetch {{0}}.{nameof(CEmployee.Person)}.{nameof(CPerson.SubSb)}",
                Condition = xCondition + " order by {0}.EmployeeNo "
            }, true);
        }

        public IList<CViewModel> GetEmployeesViewModel(string xCondition = "")
        {
            return CPersistable.GetList<CViewModel, CEmployee>(new QueryParam()
            {
                Select = $@"{{0}}.ID as ID,  {{0}}.EmployeeNo as EmployeeNo, p.SSN as SSN, {{0}}.InsureNo as InsureNo,
                p.FName as FName, p.LName as LName, eg.Title as EmployeeGroupTitle, {{0}}.StartDate as StartDate,
                {{0}}.EndDate as EndDate, ep.Name as EmployeePlaceName",
                Join = $"left join {{0}}.{nameof(CEmployee.Person)} p left join {{0}}.{nameof(CEmployee.EmployeeGroup)} eg left join {{0}}.{nameof(CEmployee.EmployeePlace)} ep",
                Condition = xCondition + " order by {0}.EmployeeNo "
            });
        }

        /// <summary>
        /// Asynchronously retrieves wage difference data between wage documents based on specified criteria.
        /// </summary>
        /// <remarks>This method queries the wage documents and the difference employee cycles of the current wage cycle to
        /// compute wage differences for employees within the specified employee number and month ranges.</remarks>
        /// <param name="xBaseItem">The wage item whose values are compared.</param>
        /// <param name="xStartNo">The starting employee number to filter wage data. Only employees with numbers equal to or greater than this
        /// value are included.</param>
        /// <param name="xEndNo">The ending employee number to filter wage data. Only employees with numbers equal to or less than this value
        /// are included.</param>
        /// <param name="xFromYM">The starting year-month value to filter wage documents. Only wage documents on or after this year-month are
        /// considered.</param>
        /// <param name="xToYM">The ending year-month value to filter wage documents. Only wage documents on or before this year-month are
        /// considered.</param>
        /// <returns>A tuple containing a list of wage documents and a list of wage difference report items for employees
        /// within the specified range and time period. Returns null if no wage documents or no difference records are found.</returns>
        /// <exception cref="Exception">Thrown if no wage item is given or the current month is not an adjustment month.</exception>
        public async Task<Tuple<IList<CWageDoc>, IList<CRptWageDiffItem>>> RptWageDiffItemDataAsync(CBaseItem xBaseItem,
            int xStartNo, int xEndNo, int xFromYM, int xToYM)
        {
            if (xBaseItem == null)
                throw new Exception("ايتم حقوقي براي گزارش  تفاوت حقوق تعيين نشده است!".Translate());

            var diffWC = CHumanMgr.Instance().CurrentWageCycle;

            // This assumes a current cycle exists; the report is allowed only when the current
            // month is an adjustment month.
            if (!diffWC.WageDoc.IsDiff)
                throw new Exception("ماه جاري براي گزارش  تفاوت حقوق، ماه تعديل نيست!".Translate());

            // Only ordinary documents (IsDiff = 0) within the inclusive range are compared,
            // ordered by time so that index positions follow month order.
            var wageDocs = await CPersistable.GetListAsync<CWageDoc>(Condition.Merge("{0}.IsDiff = 0",
            Condition.MakeNumeric("{0}.Year * 100 + {0}.Month", xFromYM, xToYM)) + " order by {0}.Year,{0}.Month");

            if (wageDocs.Count == 0) return null;

            var diffEmployeeCycles = await CPersistable.GetListAsync<CDiffEmployeeCycle>(new QueryParam()
            {
                Join = "join {0}.EmployeeCycle ec join ec.Employee em join ec.WageCycle wc join wc.WageDoc wd",
                Condition = Condition.Merge(Condition.MakeNumeric($"{{0}}.{nameof(CDiffEmployeeCycle.WageCycle)}", diffWC.ID),
                Condition.MakeInNumeric("wd", wageDocs), Condition.MakeNumeric("em.EmployeeNo", xStartNo, xEndNo)) + " order by em.EmployeeNo, wd.Year,wd.Month"
            });
            // Ordering by employee number first lets the loop below start a new report row each
            // time the number changes.
            if (diffEmployeeCycles.Count == 0) return null;


            var result = new List<CRptWageDiffItem>();
            CRptWageDiffItem lReportItem = null;
            foreach (var diffEC in diffEmployeeCycles)
            {
                if (lReportItem == null || lReportItem.EmployeeNo != diffEC.EmployeeCycle.EmployeeNo)
                    result.Add(lReportItem = new CRptWageDiffItem(wageDocs.Count)
                    {
                        EmployeeNo = diffEC.EmployeeCycle.EmployeeNo,
                        EmployeeName = diffEC.EmployeeCycle.EmployeeName
                    });

                // The column index is the document's position in the sorted list; both the
                // original value and the adjusted value of the chosen item are passed.
                lReportItem.AddValue(wageDocs.IndexOf(wageDocs.FirstOrDefault(x => x.ID == diffEC.EmployeeCycle.WageCycle.WageDoc.ID)),
                    diffEC.EmployeeCycle.Values[xBaseItem.ValueIndex], diffEC.Values[xBaseItem.ValueIndex]);
            }

            return Tuple.Create(wageDocs, (IList<CRptWageDiffItem>)result);
        }


        public CReport2 GetRptWagePayStatusReport(List<CRptWagePayStatusItem> xDataList, CAccount xDebitAccount, CAccount xCreditAccount,
            int xStartNo, int xEndNo, IList<CWageDoc> xWageDocList, string xConditionTitle)
        {
            CReport2 lResult = new CReport2("WagePayStatusReports")
            {
                ReportTitle = "گزارش وضعيت پرداخت حقوق ".Translate(),
            };

            lResult.SetHeaderFont(FontSize.Smallest);

            lResult.Alignment = EAlignment.Middle;

            lResult.AddText("pageHeader", EReportCellType.Text, xConditionTitle, 0, 1, lResult.PageWidth, ETextAnchor.Middle, System.Drawing.ContentAlignment.TopCenter, false);

            lResult.AddColumn(EReportCellType.RowNumber, "", "رديف", 6, false, "LineNumber", ContentAlignment.TopRight);
            lResult.AddColumn(EReportCellType.RowNumber, "", "شماره", 12, false, "EmployeeNo", ContentAlignment.TopRight);
            lResult.AddColumn(EReportCellType.Text, "", "نام و نام خانوادگي", 30, true, "EmployeeName", ContentAlignment.TopRight);

            var width = 19.0;

            lResult.ValueFont = new System.Drawing.Font(lResult.ValueFont.Name, 8, System.Drawing.FontStyle.Bold);

            // More than 6 months switches to landscape, and more than 10 also shrinks the font and
            // column width so the columns fit.
            if (xWageDocList.Count > 6)
                lResult.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;

            if (xWageDocList.Count > 10)
            {
                lResult.ValueFont = new System.Drawing.Font(lResult.ValueFont.Name, 7, System.Drawing.FontStyle.Bold);
                width = 17.0;
            }

            lResult.AddColumn(EReportCellType.Ext, "", "مانده قبل", width, false, "OldValue", ContentAlignment.TopRight, false, true);

            foreach (var wagedoc in xWageDocList)
            {
                var txtExpr = "GetItem(" + System.Convert.ToString(wagedoc.ID) + ")";
                // The title is shortened by removing "13" and the word "ماه " so it fits in the
                // column header.
                lResult.AddColumn(EReportCellType.Ext, "", wagedoc.Title.Replace("13", "").Replace("ماه ", ""), width, false, txtExpr, ContentAlignment.TopRight, false, true);
            }

            lResult.AddColumn(EReportCellType.Ext, "", "مانده", width, false, "RemainValue", ContentAlignment.TopRight, false, true);

            lResult.DataSource = xDataList;

            return lResult;
        }

        /// <summary>
        /// Creates and configures a report that displays tax file import results, including file row numbers, national
        /// IDs, file names, employee names, tax values, comments, and processing status.
        /// </summary>
        /// <param name="xResultList">The items produced while reading the tax file.</param>
        /// <returns>A configured instance of CReport2 containing columns for line number, national ID, file name, employee name,
        /// tax value, comments, and process result, ready for rendering or export.</returns>
        public CReport2 GetReadTaxFileReport(List<CRptTaxFileItem> xResultList)
        {
            CReport2 lResult = new CReport2();

            lResult.ReportTitle = "گزارش خواندن فايل ماليات".Translate();

            lResult.AddColumn(EReportCellType.RowNumber, "", "رديف", 10, false, nameof(CRptTaxFileItem.RowNo));

            lResult.AddColumn(EReportCellType.Text, "", "کد ملي", 20, false, nameof(CRptTaxFileItem.SSN));

            lResult.AddColumn(EReportCellType.Text, "", "نام در فايل", 30, false, nameof(CRptTaxFileItem.FileName));

            lResult.AddColumn(EReportCellType.Text, "", "نام پرسنل", 30, false, nameof(CRptTaxFileItem.EmpName));

            lResult.AddColumn(EReportCellType.Ext, "", "ماليات", 22, false, nameof(CRptTaxFileItem.TaxValue));

            lResult.AddColumn(EReportCellType.Text, "", "خطا", 40, false, nameof(CRptTaxFileItem.Comments));

            var colSuccess = new CReportColumn2(EReportCellType.Text, "نتيجه", 12, false, nameof(CRptTaxFileItem.Result));
            lResult.AddColumn(colSuccess);
            colSuccess.TagedForeColor = System.Drawing.Color.Red;

            lResult.DataSource = xResultList;

            lResult.SetHeaderFont(FontSize.Small);
            lResult.SetBodyFont(FontSize.Smaller);

            return lResult;
        }

        /// <summary>
        /// Reads tax information from the specified Excel file and stores it in the given wage item of the current wage document.
        /// </summary>
        /// <param name="xFilePath">The path to the Excel file containing tax data.</param>
        /// <param name="xItem">The wage item that receives the tax values.</param>
        /// <returns>A tuple containing the number of records successfully imported and a list of tax file items representing the
        /// imported data.</returns>
        /// <exception cref="CException">Thrown if the specified file does not exist.</exception>
        public Tuple<int, List<CRptTaxFileItem>> ReadTaxFromExcelFile(string xFilePath, CBaseItem xItem)
        {
            // The file is checked first so that a missing path gives a readable message rather
            // than an error from the Excel reader.
            if (!System.IO.File.Exists(xFilePath))
                throw new CException("فايل " + xFilePath + " يافت نشد");

            var data = CalrenorExcel.ReadFile(xFilePath, 0);

            // Taxes always go into the current wage document, and the current cycle depends on the
            // logged-in user.
            CWageDoc lWD = CHumanMgr.Instance().CurrentWageDoc;

            return SaveTaxFromDataTable(data, xItem, lWD);
        }

        /// <summary>
        /// Saves tax information from the specified data table to the database for the given wage document.
        /// </summary>
        /// <param name="data">The data table containing tax records to be saved. Each row must include a national ID in the first column,
        /// employee name and surname in the second and third columns, and the tax amount in the fourth column. Cannot be
        /// null or empty.</param>
        /// <param name="xItem">The base item representing the tax type or category to associate with each record.</param>
        /// <param name="xWageDoc">The wage document whose employee cycles receive the tax records.</param>
        /// <returns>A tuple containing the number of records successfully saved and a list of tax file items with details about
        /// each record, including any errors encountered during saving.</returns>
        /// <exception cref="CException">Thrown if the data table is null or empty, or if the table does not contain the required number of columns.</exception>
        public Tuple<int, List<CRptTaxFileItem>> SaveTaxFromDataTable(System.Data.DataTable data, CBaseItem xItem, CWageDoc xWageDoc)
        {
            // An empty table is an error rather than a zero count, so callers can tell "nothing to
            // read" from "nothing matched".
            if (data == null || data.Rows.Count <= 0)
                throw new CException("هيچ اطلاعاتي وجود ندارد!".Translate());

            var rowCount = data.Rows.Count;
            // Four columns are needed: ID, first name, last name and tax amount at index 3.
            if (data.Columns.Count < 4) throw new CException("تعداد ستونها اشتباه است".Translate());

            var savedRowCount = 0;

            var srList = new List<CRptTaxFileItem>();
            // Leading zeros are stripped so file IDs match stored SSNs regardless of zero padding;
            // the query below strips them the same way in SQL, since LTRIM only trims spaces
            // (zeros become spaces, get trimmed, then turn back into zeros).
            var lSSNList = data.Select().Select(s => string.Format("{0}", s[0]).TrimStart('0')).ToList();
            // All cycles of the wage document are loaded once for every SSN in the file, instead
            // of querying per row.
            var lEmpCycles = CPersistable.GetList<CEmployeeCycle>(Condition.Merge(Condition.MakeIn($"REPLACE(LTRIM(REPLACE({{0}}.{nameof(CEmployeeCycle.Employee)}.{nameof(CEmployee.Person)}.{nameof(CPerson.SSN)},'0',' ')),' ','0')", lSSNList),
                 Condition.MakeNumeric($"{{0}}.{nameof(CEmployeeCycle.WageCycle)}.{nameof(CWageCycle.WageDoc)}", xWageDoc.ID)));

            for (int i = 0; i < rowCount; i++)
            {
                var item = new CRptTaxFileItem();
                srList.Add(item);
                item.RowNo = i + 1;

                var nid = data.Rows[i][0].ToString();
                // Rows with a non-numeric ID are kept in the result list with a comment and are
                // not counted as saved.
                if (!CalrenorString.IsNumber(nid)) { item.Comments = "کد ملي نامعتبر است"; continue; }

                try
                {
                    // Converting through Int64 normalises the ID; a value too long for Int64
                    // throws and lands in the catch, which records the message as the row's
                    // comment.
                    item.SSN = System.Convert.ToInt64(data.Rows[i][0].ToString().Trim()).ToString();
                    item.FileName = data.Rows[i][1].ToString().Trim() + " " + data.Rows[i][2].ToString().Trim();
                    item.TaxValue = CalrenorOther.GetDoubleArrayValue(data.Rows[i].ItemArray, 3);
                    // Matching compares the zero-trimmed stored SSN with the SSN parsed through
                    // Int64, which also drops leading zeros, so "0012" in the file matches "12" or
                    // "012" in the database.
                    var lEmpC = lEmpCycles.FirstOrDefault(w => w.Employee.SSN.TrimStart('0') == item.SSN);
                    if (lEmpC == null) { item.Comments = "پرسنل با کد ملي" + item.SSN + " يافت نشد"; continue; }
                    lEmpC.Values[xItem.ValueIndex] = item.TaxValue;
                    item.EmpName = lEmpC.Employee.FullName;
                    // Each matched cycle is saved on its own, so an exception on a later row does
                    // not undo earlier saves.
                    lEmpC.Save();
                    // Only rows that are actually saved are untagged; every other row keeps its
                    // default tag, which the report column shows in red.
                    item.Taged = false;
                    savedRowCount++;
                }
                catch (Exception exc)
                {
                    item.Comments = exc.Message;
                }
            }

            return Tuple.Create<int, List<CRptTaxFileItem>>(savedRowCount, srList);
        }
    }
}
