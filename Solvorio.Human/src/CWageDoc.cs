/*
 * Holds one month's wage document: a Solar Hijri year and month, a flag marking it as a difference
 * document for a month that already exists, and the sets of wage cycles, reports and tax summaries
 * that hang off it. Static helpers build HQL-like condition strings to find documents by month, by
 * range or as first or last, and each opens and closes its own DBSession. A new month is made by
 * GetNewWageDoc, which steps past the last regular month, and then by Save, which adds a wage
 * cycle for every employee group before writing everything in one transaction. Several methods
 * read or set the current wage cycle and current document held by CHumanMgr, so results depend on
 * what the caller last selected there.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using NHibernate.Criterion;
using Solvorio.Kernel;
using System.Threading.Tasks;
using System.Linq;
using Solvorio.Resource;
using Solvorio.Messenger;

namespace Solvorio.Human {
    public class CWageDoc : CPersistable, ILoggable {
        public bool IsDiff { get; set; }
        public int Year { get; set; }
        public EMonth Month { get; set; }
        /// <summary>
        /// Packs year and month into one sortable number: 1402 and month 7 give 140207. The queries
        /// below order and compare on the same Year*100+Month expression.
        /// </summary>
        public int YearMonth { get { return Year * 100 + (int)Month; } }
        public ISet<CWageCycle> WageCycles { get; set; }
        public ISet<CTaxSummary> TaxSummaries { get; set; }
        /// <summary>
        /// True only when every wage cycle is editable, and true for an empty set, since All over
        /// no items is true.
        /// </summary>
        public bool Editable {
            get {
                CWageDoc wDoc = this;
                // Reading Count probes whether the cycle set can be used. If that throws, the
                // document is reloaded by ID in a fresh session and its cycle set is enumerated
                // before the session closes, so the check below runs on the reloaded copy.
                try {
                    int i = wDoc.WageCycles.Count;
                }
                catch {
                    DBSession xDBSession = new DBSession(true, true);
                    wDoc = Get<CWageDoc>(xDBSession, ID);
                    wDoc.WageCycles.GetEnumerator().Reset();
                    xDBSession.Close();
                }
                return wDoc.WageCycles.All(x => x.Editable);
            }
        }
        /// <summary>
        /// The ordering is appended after the caller's condition, so an empty cnd lists all
        /// documents in month order, ascending unless xDescending is set.
        /// </summary>
        public static IList<CWageDoc> GetList(string cnd = "", bool xDescending = false) {
            return GetList<CWageDoc>(cnd + " order by {0}.Year * 100 + {0}.Month" + (xDescending ? " desc" : ""), true);
        }
        public static IList<CWageDoc> GetNoDiffList(bool xDescending = false) {
            return GetList("{0}.IsDiff=0", xDescending);
        }
        public static IList<CWageDoc> GetDiffList(bool xDescending = false) {
            return GetList("{0}.IsDiff=1", xDescending);
        }
        public static string GetTitle(bool isDiff, int year, int month, bool shortTtile = false) {
            return (isDiff ? "تعديل " : "") + CalrenorDateTime.GetShamsiMonth(month) + ((year > 0) ? String.Format(" {0}", year) : "");
        }
        public string MonthTitle { get { return GetTitle(IsDiff, 0, (int)Month); } }
        public string SmallTitle { get { return GetTitle(IsDiff, Year, (int)Month, true); } }
        public string Title { get { return GetTitle(IsDiff, Year, (int)Month); } }
        /// <summary>
        /// After the base load, gets an enumerator on each set that is present, so both collections
        /// are touched while dbs is still available.
        /// </summary>
        public override void OnGetX(NHibernate.ISession dbs) {
            base.OnGetX(dbs);
            WageCycles?.GetEnumerator().Reset();
            WageReports?.GetEnumerator().Reset();
        }
        /// <summary>
        /// Finds this document's cycle for the group; if there is none, it creates one, fills it
        /// from the last cycle and saves it at once. The result always becomes CHumanMgr's current
        /// wage cycle.
        /// </summary>
        public void SelectWageCycle(CEmployeeGroup xEmployeeGroup) {
            CWageCycle xWageCycle = CWageCycle.Get(this.ID, xEmployeeGroup.ID);
            if (xWageCycle == null) {
                xWageCycle = CWageCycle.New(this);
                xWageCycle.EmployeeGroup = xEmployeeGroup;
                xWageCycle.ImportLastWageCycle();
                xWageCycle.Save();
            }
            CHumanMgr.Instance().CurrentWageCycle = xWageCycle;
        }
        private static CWageDoc New() {
            return new CWageDoc() {
                WageCycles = new BindingSet<CWageCycle>(),
                WageReports = new BindingSet<CWageReport>(),
                TaxSummaries = new BindingSet<CTaxSummary>()
            };
        }
        /// <summary>
        /// With no earlier regular document, or when asked, the month comes from today's Solar
        /// Hijri date: characters 0–3 are read as the year and 5–6 as the month. Otherwise it is
        /// the month after the last regular document, rolling 1402/12 over to 1403/1. A null result
        /// means the user declined to go on while the last month was still editable. The returned
        /// document is unsaved.
        /// </summary>
        public static CWageDoc GetNewWageDoc(bool xGetTodayDate = false) {
            int xYear, xMonth;
            CWageDoc xLastWageDoc = GetLast();
            if (xGetTodayDate || xLastWageDoc == null) {
                string xShDate = CalrenorDateTime.ShamsiToday();
                xYear = CalrenorOther.Val(xShDate.Substring(0, 4));
                xMonth = CalrenorOther.Val(xShDate.Substring(5, 2));
            }
            else {
                if (xLastWageDoc.Editable) {
                    if (!CMessengerMgr.Instance().ShowConfirm("سند حسابداري آخرين ماه صادر نشده و يا هنوز در حالت پيش نويس است آيا عمليات ادامه يابد؟".Translate())) {
                        return null;
                    }
                }
                xYear = xLastWageDoc.Year;
                xMonth = (int)xLastWageDoc.Month + 1;
                if (xMonth > 12) {
                    xMonth = 1;
                    xYear++;
                }
            }
            CWageDoc xWageDoc = New();
            xWageDoc.Year = xYear;
            xWageDoc.Month = (EMonth)xMonth;
            return xWageDoc;
        }
        /// <summary>
        /// Throws when a regular (non-difference) document already exists for this Year and Month.
        /// </summary>
        public void Validate() {
            CWageDoc xExistingDoc = Get(Year, (int)Month, false);
            if (xExistingDoc != null) {
                throw new CException("ماه حقوقي " + xExistingDoc.Title + " قبلا ايجاد شده است");
            }
        }
        /// <summary>
        /// Each call adds one new cycle per employee group, filled from that group's last cycle.
        /// Logging is suspended during the save so that the only entry written is the explicit Add
        /// for this document, in the same session before the commit. The session is closed and
        /// logging resumed even if the save fails.
        /// </summary>
        public override void Save() {
            foreach (CEmployeeGroup xEmployeeGroup in CEmployeeGroup.GetList()) {
                CWageCycle xWageCycle = CWageCycle.New(this);
                WageCycles.Add(xWageCycle);
                xWageCycle.EmployeeGroup = xEmployeeGroup;
                xWageCycle.ImportLastWageCycle();
            }
            DBSession xDBSession = new DBSession(false, true);
            try {
                Log.SuspendLogging();
                Save(xDBSession);
                Log.AddLog(this, ELogAction.Add, xDBSession.Session);
                xDBSession.Commit();
            }
            finally {
                xDBSession.Close();
                Log.ResumeLogging();
            }
        }
        /// <summary>
        /// Creates a difference document for the month of the latest regular document. It returns
        /// false when there is no such month or the user declines either confirmation, and it
        /// throws when a difference document for that month already exists.
        /// </summary>
        public static bool SaveNewDiffInLastMonth() {
            CWageDoc xLastMonthDoc = GetLast();
            if (xLastMonthDoc == null) {
                return false;
            }
            string xMessage = "آيا نسبت به ايجاد تعديل جهت محاسبه تفاوت حقوق در " + xLastMonthDoc?.Title + " مطمئن هستيد؟";
            if (!CMessengerMgr.Instance().ShowConfirm(xMessage)) {
                return false;
            }
            if (xLastMonthDoc.Editable) {
                if (!CMessengerMgr.Instance().ShowConfirm("سند حسابداري آخرين ماه صادر نشده و يا هنوز در حالت پيش نويس است. آيا عمليات ادامه يابد؟")) {
                    return false;
                }
            }
            int xYear = xLastMonthDoc.Year;
            int xMonth = (int)xLastMonthDoc.Month;
            CWageDoc xExistingDoc = Get(xYear, xMonth, true);
            if (xExistingDoc != null) {
                if (xExistingDoc.IsDiff)
                    throw new CException(xExistingDoc.Title + " قبلا ايجاد شده است");
            }
            CWageDoc xWageDoc = New();
            xWageDoc.Year = xYear;
            xWageDoc.Month = (EMonth)xMonth;
            xWageDoc.IsDiff = true;
            try {
                xWageDoc.Save();
            }
            finally {
                Log.ResumeLogging();
            }
            return true;
        }
        /// <summary>
        /// These two return the earliest and the latest document of a year, regular or difference
        /// according to xIsDiff, by sorting on Year*100+Month and taking the first match.
        /// </summary>
        public static CWageDoc GetFirstMonthOfYear(int xYear, bool xIsDiff = false) {
            return Get<CWageDoc>(
                Condition.Merge(xIsDiff ? "{0}.IsDiff=1" : "{0}.IsDiff=0",
                    Condition.MakeNumeric("{0}.Year", xYear, true)) +
                " order by {0}.Year*100+{0}.Month");
        }
        public static CWageDoc GetLastMonthOfYear(int xYear, bool xIsDiff = false) {
            return Get<CWageDoc>(
                Condition.Merge(xIsDiff ? "{0}.IsDiff=1" : "{0}.IsDiff=0",
                    Condition.MakeNumeric("{0}.Year", xYear, true)) +
                " order by {0}.Year*100+{0}.Month desc");
        }
        /// <summary>
        /// Exact lookup by year and month. By default only regular documents match, so a difference
        /// document for the same month is not returned.
        /// </summary>
        public static CWageDoc Get(int xYear, int xMonth, bool xIsDiff = false) {
            return Get<CWageDoc>(Condition.Merge(xIsDiff ? "{0}.IsDiff=1" : "{0}.IsDiff=0",
                Condition.MakeNumeric("{0}.Year", xYear, true),
                Condition.MakeNumeric("{0}.Month", xMonth, true)));
        }
        public string StartDate {
            get {
                return CalrenorDateTime.CorrectDate(CalrenorDateTime.formatshdate(Year.ToString(), ((int)Month).ToString(), "01"));
            }
        }
        /// <summary>
        /// Solar Hijri month lengths: months 1–6 have 31 days, 7–11 have 30, and month 12 has 30 in
        /// a leap year and 29 otherwise. For example, month 12 of a non-leap year gives day 29.
        /// </summary>
        public string EndDate {
            get {
                return CalrenorDateTime.CorrectDate(CalrenorDateTime.formatshdate(Year.ToString(), ((int)Month).ToString(),
                    (int)Month < 7 ? "31" :
                    (int)Month < 12 ? "30" :
                    CalrenorDateTime.SLeapYear(Year) ? "30" : "29"));
            }
        }
        public ISet<CWageReport> WageReports { get; set; }
        public void AddWageReport(CWageReport xWageReport) {
            xWageReport.WageDoc = this;
            WageReports.Add(xWageReport);
        }
        /// <summary>
        /// Does nothing if this document already has reports. The same report and column objects
        /// from prev are reused rather than copied: their ID and ObjVer are set to 0, they are
        /// linked to this document, and prev's set still refers to them.
        /// </summary>
        internal void ImportReports(CWageDoc prev) {
            if (WageReports.Count > 0)
                return;
            foreach (CWageReport xWageReport in prev.WageReports) {
                if (xWageReport.WageDoc != null) {
                    List<CWageReportColumn> clmns = new List<CWageReportColumn>(xWageReport.Columns);
                    CWageReport newRpt = xWageReport;
                    newRpt.ID = 0; newRpt.ObjVer = 0; newRpt.Columns = new BindingSet<CWageReportColumn>();
                    foreach (CWageReportColumn xWageReportColumn in clmns) {
                        xWageReportColumn.ID = 0; xWageReportColumn.ObjVer = 0; newRpt.Columns.Add(xWageReportColumn); xWageReportColumn.WageReport = newRpt;

                    }
                    AddWageReport(newRpt);
                }
            }

        }
        /// <summary>
        /// Formula rows for each cycle are removed with raw SQL before the document itself is
        /// deleted, and the document is then fetched again by ID before the delete. As in Save,
        /// only one explicit Delete log entry is written. The return value is always 0.
        /// </summary>
        public override int Delete() {
            DBSession xDBSession = new DBSession(false, true);
            CWageDoc xWageDoc = (CWageDoc)xDBSession.Get(typeof(CWageDoc), ID);
            foreach (CWageCycle xWageCycle in xWageDoc.WageCycles) {
                xDBSession.ExecuteNonQuerySQL("DELETE FROM Formula WHERE WageCycleID = " + xWageCycle.ID.ToString());
            }
            xWageDoc = (CWageDoc)xDBSession.Get(typeof(CWageDoc), ID);
            Log.SuspendLogging();
            try {
                xDBSession.Session.Delete(xWageDoc);
                Log.AddLog(xWageDoc, ELogAction.Delete, xDBSession.Session);
            }
            finally {
                Log.ResumeLogging();
            }
            xDBSession.Commit();
            return 0;
        }
        /// <summary>
        /// Scopes the query to CHumanMgr's current wage cycle, or to the whole current wage
        /// document when xAllGroups is set or no cycle is current. The employee-number range
        /// applies only when either bound is above zero.
        /// </summary>
        public static IList<CEmployeeCycle> GetEmployeeCyclesX(bool xAllGroups, int xStartEmployeeNo, int xEndEmployeeNo,
                string xUserCondition) {

            CWageCycle xWageCycle = xAllGroups ? null : CHumanMgr.Instance().CurrentWageCycle;
            DBSession xDbSession = new DBSession(false, true);
            string cnd = xWageCycle != null ? "c.WageCycle.ID = " + xWageCycle.ID.ToString()
                : "c.WageCycle.WageDoc.ID = " + CHumanMgr.Instance().CurrentWageDoc.ID.ToString();
            if (xStartEmployeeNo > 0 || xEndEmployeeNo > 0)
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("c.Employee.EmployeeNo", xStartEmployeeNo.ToString(), xEndEmployeeNo.ToString(), true));
            IList<CEmployeeCycle> xEmployeeCycles = xDbSession.GetList<CEmployeeCycle>(
                "from CEmployeeCycle c where " + cnd +
                " order by c.Employee.EmployeeNo");
            xEmployeeCycles = CHumanMgr.Instance().ApplyUserCondition(xEmployeeCycles, xUserCondition, xDbSession);
            // Reading each due's Debt.Dues.Count loads those collections while the session is
            // still open, so callers can use them after Close.
            foreach (CEmployeeCycle xEmployeeCycle in xEmployeeCycles) {
                foreach (CWageDue xWageDue in xEmployeeCycle.WageDues) {
                    int xDueCount = xWageDue.Debt.Dues.Count;
                }
            }
            xDbSession.Close();
            return xEmployeeCycles;

        }
        /// <summary>
        /// When xAllGroups is false, CHumanMgr must have a current wage cycle, because its group
        /// sets the filter. The month range is inclusive between the two documents' Year*100+Month
        /// values. Null filter objects pass a null ID to MakeNumeric.
        /// </summary>
        public static IList<CEmployeeCycle> GetEmployeeCyclesX(bool xAllGroups, string xEmpGroupCnd,
            CWageDoc xStartWageDoc, CWageDoc xEndWageDoc,
            int xStartEmployeeNo, int xEndEmployeeNo,
            CEmployeeTitle xEmployeeTitle, string xFromEndDate, string xToEndDate, CWorkShop xWorkShop,
            string xPlaceCnd, string xCenterCnd, string xProjectCnd, string xUserCondition,
            CAccountType xAccountType,
            CTaxBranch xTaxBranch,
            string xOrderBy = null) {
            CWageCycle xWageCycle = CHumanMgr.Instance().CurrentWageCycle;
            string xGroupCnd = xAllGroups ? "" : Condition.MakeNumeric("{0}.WageCycle.EmployeeGroup", xWageCycle.EmployeeGroup.ID);
            string cnd = Condition.Merge(xGroupCnd,
                CEmployeeGroup.UserCondition("{0}.WageCycle.EmployeeGroup"),
                Condition.MakeNumeric("{0}.WageCycle.WageDoc.Year*100+{0}.WageCycle.WageDoc.Month", Convert.ToString(xStartWageDoc.Year * 100 + (int)xStartWageDoc.Month),
                    Convert.ToString(xEndWageDoc.Year * 100 + (int)xEndWageDoc.Month), true),
                CalrenorOther.Empty(xEmpGroupCnd) ? "" : string.Format(xEmpGroupCnd, "{0}.WageCycle.EmployeeGroup"),
                Condition.MakeNumeric("{0}.Employee.EmployeeNo", (double)xStartEmployeeNo, (double)xEndEmployeeNo, true),
                Condition.MakeNumeric("{0}.EmployeeTitle", xEmployeeTitle?.ID, true),
                Condition.Make("{0}.Employee.EndDate", xFromEndDate, xToEndDate),
                Condition.MakeNumeric("{0}.WorkShop", xWorkShop?.ID, true),
                CalrenorOther.Format(xPlaceCnd, "place"),
                CalrenorOther.Format(xCenterCnd, "center"),
                CalrenorOther.Format(xProjectCnd, "project"),
                Condition.MakeNumeric("{0}.Employee.AccountType", xAccountType?.ID, true),
                Condition.MakeNumeric("{0}.Branch", xTaxBranch?.ID, true)
                );
            // Rewrites caller sort keys onto the join aliases, so "{0}.Place.Title" becomes
            // "place.Title". The employee number is always the last sort key.
            xOrderBy = xOrderBy?.Replace("{0}.Place", "place").Replace("{0}.Center", "center").Replace("{0}.Project", "project");
            DBSession xDbSession = new DBSession(false, true);
            IList<CEmployeeCycle> xEmployeeCycles = GetList<CEmployeeCycle>(xDbSession,
                "left outer join {0}.Place place left outer join {0}.Center center left outer join {0}.Project project",
                cnd + " order by " + (xOrderBy == null ? "" : xOrderBy + ",") + " {0}.Employee.EmployeeNo");
            xEmployeeCycles = CHumanMgr.Instance().ApplyUserCondition(xEmployeeCycles, xUserCondition, xDbSession);
            foreach (CEmployeeCycle xEmployeeCycle in xEmployeeCycles) {
                foreach (CWageDue xWageDue in xEmployeeCycle.WageDues) {
                    int xDueCount = xWageDue.Debt.Dues.Count;
                }
            }
            xDbSession.Close();
            return xEmployeeCycles;

        }
        /// <summary>
        /// GetLast and GetFirst return the latest and the earliest regular month, skipping
        /// difference documents, or null when none exists.
        /// </summary>
        public static CWageDoc GetLast() {
            DBSession xDBSession = new DBSession(false, true);
            string xHQLCmd = "from CWageDoc d";
            xHQLCmd = xHQLCmd + " where d.IsDiff = 0";
            xHQLCmd = xHQLCmd + " order by d.Year*100+d.Month desc";
            CWageDoc xWageDoc = (CWageDoc)xDBSession.GetFirstResult(xHQLCmd);
            xDBSession.Close();
            return xWageDoc;
        }
        public static CWageDoc GetFirst() {
            DBSession xDBSession = new DBSession(false, true);
            string xHQLCmd = "from CWageDoc d";
            xHQLCmd = xHQLCmd + " where d.IsDiff = 0";
            xHQLCmd = xHQLCmd + " order by d.Year*100+d.Month asc";
            CWageDoc xWageDoc = (CWageDoc)xDBSession.GetFirstResult(xHQLCmd);
            xDBSession.Close();
            return xWageDoc;
        }
        public int GetMaxNo() {
            return CalrenorOther.RunWithDBISession(
                  (NHibernate.ISession s) => {
                      return GetMaxNo(s);
                  }, true
              );

        }


        public int GetMaxNo(DBSession dbs) {
            return GetMaxNo(dbs?.Session);
        }
        /// <summary>
        /// Returns the highest GenericDoc number among wage cycles of any document in this
        /// document's year. A null query result converts to 0.
        /// </summary>
        public int GetMaxNo(NHibernate.ISession s) {
            string xHQLCmd = "select max(c.GenericDoc.DocNo) from CWageCycle c";
            xHQLCmd = xHQLCmd + " where c.WageDoc.Year = " + Year.ToString();
            return Convert.ToInt32(DBSession.GetFirstResult(s, xHQLCmd));
        }

        /// <summary>
        /// GetDiff and HasDiff look for another document with the same YearMonth whose IsDiff is
        /// set. GetDiff returns the first one found.
        /// </summary>
        public CWageDoc GetDiff() {
            DBSession xDBSession = new DBSession(false, true);
            string cmd = "select d from CWageDoc d";
            cmd = cmd + " where d.ID != " + ID.ToString();
            cmd = cmd + " and d.Year * 100 + d.Month = " + YearMonth.ToString();
            cmd = cmd + " and d.IsDiff = 1";
            System.Collections.IList xDB = xDBSession.GetList(cmd);
            xDBSession.Close();
            if (xDB.Count > 0)
                return (CWageDoc)xDB[0];
            else
                return null;
        }
        public bool HasDiff {
            get {
                DBSession xDBSession = new DBSession(false, true);
                string cmd = "select d.ID from CWageDoc d";
                cmd = cmd + " where d.ID != " + ID.ToString();
                cmd = cmd + " and d.Year * 100 + d.Month = " + YearMonth.ToString();
                cmd = cmd + " and d.IsDiff = 1";
                System.Collections.IList xDB = xDBSession.GetList(cmd);
                xDBSession.Close();
                return xDB.Count > 0;
            }
        }

        public string LogSystem { get => "WAGE"; }
        public string LogDocTitle { get => "ماه حقوقي"; }

        public string LogDocDate => StartDate;

        /// <summary>
        /// The log number is the packed YearMonth, for example 140207.
        /// </summary>
        public long LogDocNo => this.YearMonth;

        public override string LogDescription { get => this.Title; }

        /// <summary>
        /// Returns the IDs of the regular documents whose YearMonth lies in the inclusive range
        /// between the two documents. The full entities are loaded and then only their IDs are
        /// projected.
        /// </summary>
        public static async Task<IList<int>> GetWageDocIdsBetweenAsync(CWageDoc startWageDoc, CWageDoc endWageDoc) {
            DBSession dbs = new DBSession(false, true);
            string cmd = "select d from CWageDoc d";
            cmd = cmd + " where d.Year*100+d.Month >= " + startWageDoc.YearMonth.ToString();
            cmd = cmd + " and d.Year*100+d.Month <= " + endWageDoc.YearMonth.ToString();
            cmd = cmd + " and d.IsDiff = 0";
            var wageDocs = await dbs.GetListAsync<CWageDoc>(cmd);
            dbs.Close();
            return wageDocs.Select(wageDoc => wageDoc.ID).ToList();
        }
    }
}
