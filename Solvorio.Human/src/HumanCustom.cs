/*
 * Holds social-security workshops and builds payslip report rows. CWorkShop is a persistable
 * workshop with a combined title, a validation rule on its number and name, listing ordered by
 * number (optionally only workshops used by the current wage cycle's employee cycles), and lookup
 * by number. CRptWageFish turns each employee cycle into several report rows, with the income,
 * deduction and other lines placed side by side and padded to the longest column. Each row also
 * repeats the employee, period and total values, and shares a GroupNo with the rest of its cycle's
 * rows. Separate queries count persons and how many have an email matching a simple pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using System.Data.SqlClient;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Human
{
    //کارگاه تامين اجتماعي
    public class CWorkShop : CPersistable, ILoggable
    {
        //شماره پيمان
        public string PeymanNo
        {
            get;
            set;
        }
        //شماره کارگاه
        public string WorkShopNo
        {
            get;
            set;
        }
        //نام کارگاه
        public string WorkShopName
        {
            get;
            set;
        }
        //شماره و نام
        public string WorkShopNoName
        {
            get
            {
                // For example, number "12" and name "Main" give "12 - Main".
                return WorkShopNo + " - " + WorkShopName;
            }
        }
        /// <summary>The workshop whose title (contract number and name) is xTitle; null when none.</summary>
        public static async System.Threading.Tasks.Task<CWorkShop> GetFromTitleAsync(string xTitle) =>
            (await GetListAsync<CWorkShop>("")).FirstOrDefault(w => w.Title == (xTitle ?? "").Trim());
        //نام کارفرما
        public string EmployerName
        {
            get;
            set;
        }
        //شعبه بیمه گر
        public string InsurerBranchName
        {
            get;
            set;
        }
        //آدرس
        public string WorkShopAddress
        {
            get;
            set;
        }
        //تفصیلی
        public CSubSb SubSb
        {
            get;
            set;
        }
        //عنوان ( شماره پیمان و نام) ضروری
        public new string Title
        {
            get
            {
                // Hides the base Title. An empty PeymanNo leaves just the name; "P7" with "Shop"
                // gives "P7 - Shop", and GetFromTitleAsync compares against this value.
                return (CalrenorOther.Empty(PeymanNo) ? "" :
                 PeymanNo + " - ") + WorkShopName;
            }
        }
        //شماره تفصيلي
        public int SubSbID
        {
            get
            {
                // Yields 0 when no sub-ledger is linked.
                if (this.SubSb != null)
                    return SubSb.ID;
                else
                    return 0;
            }
        }
        //کد تفصيلي
        public long SubSbCode
        {
            get { return SubSb?.Code ?? 0; }
            // Setting a code replaces SubSb with the entity looked up by that code.
            set { SubSb = CSubSb.GetByCode(value, false); }
        }
        //اعتبارسنجي
        public override void OnValidate(ISession s)
        {
            // Base validation runs first, then the WorkShopNo and WorkShopName fields are checked
            // through ValidateExistByField, and each result is passed to AddValidationException.
            base.OnValidate(s);

            AddValidationException(CPersistable.ValidateExistByField(s, this, "شماره",
            "WorkShopNo", false, true, true, null));
            AddValidationException(CPersistable.ValidateExistByField(s, this, "نام",
            "WorkShopName", false, true, true, null));
        }

        public static IList<CWorkShop> GetList(bool xOnlyRelatedToCurrentWageCycle = false, string xCnd = null)
        {
            // Runs the session-taking overload inside a session provided by RunWithDBSession.
            return CalrenorOther.RunWithDBSession(dbs => GetList(dbs, xOnlyRelatedToCurrentWageCycle, xCnd));
        }

        public static IList<CWorkShop> GetList(DBSession dbs, bool xOnlyRelatedToCurrentWageCycle = false, string xCnd = null)
        {
            xCnd = xCnd ?? "";
            if (xOnlyRelatedToCurrentWageCycle)
            {
                // Adds an Exists condition on CEmployeeCycle rows whose WorkShop is the listed
                // workshop and whose WageCycle is the current cycle's ID, merged with the caller's
                // condition.
                xCnd = Condition.Merge(Condition.Exists<CEmployeeCycle>("{0}.WorkShop",
                    Condition.MakeNumeric("{0}.WageCycle", CHumanMgr.Instance().CurrentWageCycleID), "{0}", ""), xCnd);
            }
            // The ordering is appended after all condition text, so results always come sorted by
            // WorkShopNo.
            xCnd += " order by {0}.WorkShopNo";
            return GetList<CWorkShop>(dbs, xCnd);
        }

        public static CWorkShop GetByNo(string xNo, string xPeymanNo = null)
        {
            // Filters on both the workshop number and the contract number, and returns the first
            // match in WorkShopNo order, or null when the list is null or empty.
            var l_Cnd = Condition.Merge(Condition.Make("{0}.WorkShopNo", xNo),
                Condition.Make("{0}.PeymanNo", xPeymanNo));
            var l_List = GetList(false, l_Cnd);
            if (l_List == null)
                return null;

            return l_List.FirstOrDefault();
        }

        #region ILoggable Members

        public virtual string LogSystem
        {
            get { return "WAGE"; }
        }
        public virtual string LogDocTitle
        {
            get
            {
                return "کارگاه تامين اجتماعي".Translate();
            }
        }
        public string LogDocDate
        {
            get { return null; }
        }
        public virtual long LogDocNo
        {
            get { return this.ID; }
        }
        public override string LogDescription
        {
            get
            {
                return WorkShopName;
            }
        }

        #endregion
    }

    //خروجي ديسک رايانه
    public class CRptWageFish
    {
        /// <summary>
        /// Static, so a single value is shared by every instance.
        /// </summary>
        public static CEmployeeCycle EmployeeCycle;

        /// <summary>
        /// The three side-by-side cells of one report row: income, deduction and other; padding
        /// cells have empty text and a null value.
        /// </summary>
        private TextValue incomes;
        private TextValue outcomes;
        private TextValue other;

        private string ownerTitle;
        private string employeeName;
        private int employeeNo;
        private string insureNo;
        private string accountNo;
        private double totalIncomes;
        private double totalOutcomes;
        private double totalOther;
        private string date;
        private int groupNo;
        private string title;
        private string comments;
        private string email;
        private int month;
        private int year;

        /// <summary>
        /// Merges the filters: wage document IDs in the list (alias wd), employee group ID (alias
        /// eg), an employee-number range, optionally only persons whose email is blank after
        /// trimming with null treated as empty, and the caller's extra condition. The aliases must
        /// match the joins used by the queries.
        /// </summary>
        static string GetDataCondition(int xStartEmployeeNo, int xEndEmployeeNo, IList<int> xWageDocsIds,
            string xExtraCondition, int xEmployeeGroupID, bool xExcludeEmployeesWhoHasEmail = false)
        {
            return Condition.Merge(
                Condition.MakeInNumeric("wd", xWageDocsIds),
                Condition.MakeNumeric("eg", xEmployeeGroupID),
                Condition.MakeNumeric("emp.EmployeeNo", xStartEmployeeNo, xEndEmployeeNo),
                !xExcludeEmployeesWhoHasEmail ? "" : "ltrim(isnull(emp.Person.Email,'')) = ''",
                xExtraCondition);
        }

        public static Tuple<int, int> GetDataCountWithValidEmail(int xStartEmployeeNo, int xEndEmployeeNo, IList<int> xWageDocsIds, string xExtraCondition, int xEmployeeGroupID)
        {
            // These joins define the wd, eg and emp aliases that GetDataCondition refers to.
            const string join = "join {0}.WageCycle wc\r\n                    " +
                                "join wc.WageDoc wd\r\n                    " +
                                "join wc.EmployeeGroup eg\r\n                    " +
                                "join {0}.Employee emp";
            const string select = " count(distinct emp.Person.ID), \r\n                    " +
                                  "sum(case when emp.Person.Email like '_%@_%._%' then 1 else 0 end)";
            var l_Condition = GetDataCondition(xStartEmployeeNo, xEndEmployeeNo, xWageDocsIds, xExtraCondition, xEmployeeGroupID);
            var l_Data = CPersistable.Get<object[], CEmployeeCycle>(new QueryParam { Select = select, Join = join, Condition = l_Condition });
            // A null result gives 0 for both counts, because Convert.ToInt32 of null returns 0.
            var total = Convert.ToInt32(l_Data?[0]);
            var validEmail = Convert.ToInt32(l_Data?[1]);
            return Tuple.Create(total, validEmail);
        }

        public static Tuple<int, int> GetDataCountWithValidEmail(int xStartEmployeeNo, int xEndEmployeeNo, string xExtraCondition)
        {
            // Uses the current wage document's ID, or 0 when there is none, and the current
            // cycle's employee group.
            return GetDataCountWithValidEmail(xStartEmployeeNo, xEndEmployeeNo,
                new[] { CHumanMgr.Instance().CurrentWageDoc?.ID ?? 0 }, xExtraCondition, CHumanMgr.Instance().CurrentWageCycle.EmployeeGroupID);
        }

        public static IList<CRptWageFish> GetData(int xStartEmployeeNo, int xEndEmployeeNo, string xExtraCondition,
            bool xExcludeEmployeesWhoHasEmail = false)
        {
            return GetData(xStartEmployeeNo, xEndEmployeeNo,
                new[] { CHumanMgr.Instance().CurrentWageDoc?.ID ?? 0 }, xExtraCondition,
                CHumanMgr.Instance().CurrentWageCycle.EmployeeGroupID, xExcludeEmployeesWhoHasEmail);
        }

        public static IList<CRptWageFish> GetData(int xStartEmployeeNo, int xEndEmployeeNo, IList<int> xWageDocsIds,
            string xExtraCondition, int xEmployeeGroupID, bool xExcludeEmployeesWhoHasEmail = false)
        {
            // Cycles come ordered by year, month and employee number, and that order sets both row
            // order and GroupNo.
            var l_EmpCycles = CEmployeeCycle.GetList(
                GetDataCondition(xStartEmployeeNo, xEndEmployeeNo, xWageDocsIds, xExtraCondition, xEmployeeGroupID, xExcludeEmployeesWhoHasEmail),
                "wd.Year, wd.Month, emp.EmployeeNo", true, true);

            var result = new List<CRptWageFish>();

            // i counts employee cycles from 1 and becomes the GroupNo shared by all rows of that
            // cycle.
            int i = 0;
            // Called once before the loop in which GetIndex looks up the totals.
            CBaseItemHelper.Refresh();
            foreach (CEmployeeCycle l_EmpCycle in l_EmpCycles)
            {
                i++;
                var l_Incomes = new List<TextValue>();
                var l_Outcomes = new List<TextValue>();
                var l_Others = new List<TextValue>();

                var l_Year = l_EmpCycle.WageCycle.DocYear;
                var l_Month = (int)(l_EmpCycle.WageCycle.DocMonth);

                // Each due adds a deduction line with its amount and an "other" line with the
                // remaining debt for the cycle's year and month, formatted by fnts.
                foreach (var due in l_EmpCycle.WageDues)
                {
                    l_Outcomes.Add(new TextValue(due.Title, due.Amount));
                    l_Others.Add(new TextValue("مانده " + due.Debt.DebtTitle.Title,
                        due.Debt.GetRemain(l_Year, l_Month).fnts()));
                }
                foreach (CItemValue l_ItemValue in l_EmpCycle.GetSortedItemValues())
                {
                    // Items marked None or with a value of 0 are skipped; the rest go to the
                    // column their BillDisplay names.
                    if (l_ItemValue.BaseItem.BillDisplay == EBillDisplay.None || l_ItemValue.Value == 0)
                        continue;

                    switch (l_ItemValue.BaseItem.BillDisplay)
                    {
                        case EBillDisplay.Income:
                            l_Incomes.Add(new TextValue(l_ItemValue.BaseItem.Title, l_EmpCycle.GetDisplayValue(l_ItemValue.BaseItem)));
                            break;
                        case EBillDisplay.Outcome:
                            l_Outcomes.Add(new TextValue(l_ItemValue.BaseItem.Title, l_EmpCycle.GetDisplayValue(l_ItemValue.BaseItem)));
                            break;
                        case EBillDisplay.Other:
                            l_Others.Add(new TextValue(l_ItemValue.BaseItem.Title, getOtherValue(l_EmpCycle, l_ItemValue.BaseItem)));
                            break;
                    }
                }

                // The row count is the longest column; with 5 incomes, 3 deductions and 7 others,
                // 7 rows are built and the shorter columns are padded.
                int l_MaxRows = l_Incomes.Count;
                if (l_MaxRows < l_Outcomes.Count)
                    l_MaxRows = l_Outcomes.Count;

                if (l_MaxRows < l_Others.Count)
                    l_MaxRows = l_Others.Count;

                for (int j = 0; j < l_MaxRows; j++)
                {
                    var l_Item = new CRptWageFish();
                    if (j < l_Incomes.Count)
                        l_Item.Incomes = l_Incomes[j];
                    else
                        l_Item.Incomes = new TextValue("", null);

                    if (j < l_Outcomes.Count)
                        l_Item.Outcomes = l_Outcomes[j];
                    else
                        l_Item.Outcomes = new TextValue("", null);

                    if (j < l_Others.Count)
                        l_Item.Other = l_Others[j];
                    else
                        l_Item.Other = new TextValue("", null);

                    // Employee and period values are repeated on every row of the cycle so that
                    // each row stands alone in the report.
                    l_Item.GroupNo = i;
                    l_Item.EmployeeNo = l_EmpCycle.EmployeeNo;
                    l_Item.EmployeeName = l_EmpCycle.Employee.Name;
                    l_Item.Email = l_EmpCycle.Employee.Email;
                    l_Item.Title = l_EmpCycle.EmployeeTitleText;
                    l_Item.InsureNo = l_EmpCycle.Employee.InsureNo;
                    l_Item.AccountNo = l_EmpCycle.Employee.AccountNo;
                    l_Item.Month = (int)l_EmpCycle.WageCycle.DocMonth;
                    l_Item.Year = l_EmpCycle.WageCycle.DocYear;
                    // Builds the date text from the cycle's MonthTitle, the word ماه and the
                    // trimmed year.
                    l_Item.Date = l_EmpCycle.WageCycle.MonthTitle + " ماه " + l_EmpCycle.WageCycle.DocYear.ToString().Trim();
                    l_Item.OwnerTitle = CKernelMgr.OwnerName;
                    // Totals are read from Values at the positions GetIndex returns for the keys
                    // JmM, JmK and JmP.
                    l_Item.TotalIncomes = l_EmpCycle.Values[CBaseItemHelper.GetIndex("JmM")];
                    l_Item.TotalOutcomes = l_EmpCycle.Values[CBaseItemHelper.GetIndex("JmK")];
                    l_Item.TotalOther = l_EmpCycle.Values[CBaseItemHelper.GetIndex("JmP")];
                    l_Item.Comments = l_EmpCycle.Comments;
                    l_Item.PlaceName = l_EmpCycle.PlaceName;
                    l_Item.WorkShopName = l_EmpCycle.WorkShopName;
                    result.Add(l_Item);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the display value, but reformats it through fnts when its text is numeric;
        /// non-numeric text passes through unchanged.
        /// </summary>
        static object getOtherValue(CEmployeeCycle xEmployeeCycle, CBaseItem xBaseItem)
        {
            object otherVal = xEmployeeCycle.GetDisplayValue(xBaseItem);
            if (CalrenorString.IsNumber(otherVal.ToString()))
                otherVal = Convert.ToDouble(otherVal).fnts();
            return otherVal;
        }

        public TextValue Incomes
        {
            get { return incomes; }
            set { incomes = value; }
        }
        public TextValue Outcomes
        {
            get { return outcomes; }
            set { outcomes = value; }
        }
        public TextValue Other
        {
            get { return other; }
            set { other = value; }
        }

        /// <summary>
        /// Header values shared by all rows that have the same GroupNo.
        /// </summary>
        public string OwnerTitle
        {
            get { return ownerTitle; }
            set { ownerTitle = value; }
        }
        public string PlaceName { get; set; }
        public string WorkShopName { get; set; }
        public string EmployeeName
        {
            get { return employeeName; }
            set { employeeName = value; }
        }
        public int EmployeeNo
        {
            get { return employeeNo; }
            set { employeeNo = value; }
        }
        public string InsureNo
        {
            get { return insureNo; }
            set { insureNo = value; }
        }
        public string AccountNo
        {
            get { return accountNo; }
            set { accountNo = value; }
        }
        public double TotalIncomes
        {
            get { return totalIncomes; }
            set { totalIncomes = value; }
        }
        public double TotalOutcomes
        {
            get { return totalOutcomes; }
            set { totalOutcomes = value; }
        }
        public double TotalOther
        {
            get { return totalOther; }
            set { totalOther = value; }
        }
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        /// <summary>
        /// The 1-based position of the employee cycle in the result order.
        /// </summary>
        public int GroupNo
        {
            get { return groupNo; }
            set { groupNo = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// The numeric month and year, taken from the cycle's DocMonth and DocYear, alongside the
        /// text form held in Date.
        /// </summary>
        public int Month
        {
            get { return month; }
            set { month = value; }
        }
        public int Year
        {
            get { return year; }
            set { year = value; }
        }
    }
}
