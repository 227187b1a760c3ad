/*
 * Models one employee debt: its amount, title and employee, and the dues that repay it, each due
 * keyed by a year-month number such as 140203. Dues are built one at a time with NewDue or in bulk
 * with ArrangeDues, and each due points back to this debt because the inverse mapping stores the
 * link on the due side. Paid and remaining totals are summed from the dues. GetRemainList turns
 * those totals into report rows and can match them against an account's subsidiary balances.
 * OnValidate and Delete reject changes that would touch dues flagged ReadOnly.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using NHibernate;
using NHibernate.Criterion;

using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Human
{
	public class CWageDebt: CPersistable, ILoggable
	{
        private CWageDebtTitle debtTitle;
        private CEmployee employee;
        private CWageDebtGroup debtGroup;

        /// <summary>
        /// Starts with an empty BindingSet of dues, so NewDue, ArrangeDues and the totals can run
        /// before anything is saved.
        /// </summary>
        public static CWageDebt New()
        {
            return new CWageDebt() {Dues = new BindingSet<CWageDue>()};
        }

        /// <summary>
        /// Builds the next due but does not add it to Dues; the caller does that. It follows the
        /// due with the latest DueDate. With no dues, the new one is number 1, dated the current
        /// year-month. Otherwise it takes that due's DueNo plus 1 and a date one month later, so a
        /// last due numbered 5 gives number 6.
        /// </summary>
        public CWageDue NewDue()
        {
            CWageDue xLastDue = Dues.OrderBy(x => x.DueDate).LastOrDefault();
            return new CWageDue() {
                Debt = this,
                DueNo = (xLastDue?.DueNo ?? 0) + 1,
                DueDate = xLastDue == null ? CalrenorDateTime.ToYearMonthNumber(CalrenorDateTime.ShamsiToday()) : CalrenorDateTime.AddMonthToYearMonthNumber(xLastDue.DueDate, 1)};
        }

        [String(MaxLength = 12)]
        public string PayDate { get; set; }

        [ManyToOne]
        public CWageDebtGroup DebtGroup
        {
            get { return this.debtGroup; }
            set { this.debtGroup = value; }
        }

        /// <summary>
        /// Lazy false makes the title load together with the debt instead of on first access.
        /// </summary>
        [ManyToOne(Lazy = "false")]
        public CWageDebtTitle DebtTitle
        {
            get { return this.debtTitle; }
            set { this.debtTitle = value; }
        }

        [Transient]
        public string DebtTitleTitle
        {
            get { return DebtTitle?.Title ?? "" ; }
        }

        [Transient]
        public int DebtTitleID
        {
            get { return DebtTitle?.ID ?? 0; }
            // Setting an ID replaces DebtTitle with the entity fetched by Get, so a screen can
            // bind to the ID alone.
            set { DebtTitle = Get<CWageDebtTitle>(value); }
        }

        [ManyToOne(Lazy = "false")]
        public CEmployee Employee
        {
            get { return this.employee; }
            set { this.employee = value; }
        }

        [Property]
        [String(MaxLength = 100)]
        public string FileNo { get; set; }

        [String(MaxLength = 255)]
        public string Dsc { get; set; }

        [Double]
        public double Amount { get; set; }

        /// <summary>
        /// Inverse with all-delete-orphan: the link is saved from each due's Debt, so every added
        /// due needs Debt set, and a due removed from this set is deleted when the debt is saved.
        /// </summary>
        [Set(Lazy = CollectionLazy.True, Cascade = "all-delete-orphan", Inverse = true)]
        [Key(Column = "Debt")]
        [OneToMany(ClassType = typeof(CWageDue))]
        public ISet<CWageDue> Dues { get; set; }

        // The web screen's names of the employee and debt title the debt is read back from
        public CEmployee EmployeeMsr => Employee;
        public CWageDebtTitle DebtTitleMsr => DebtTitle;

        /// <summary>
        /// Drops the saved instalments whose IDs are not among xKeptIDs (the ones the screen sent back).
        /// </summary>
        public void RemoveRemainedDues(IList<int> xKeptIDs)
        {
            // Only saved dues (ID not 0) can be removed, so dues added on the screen but not yet
            // saved stay. ToList takes a snapshot first because the set cannot change while Where
            // is still enumerating it.
            foreach (var due in Dues.Where(d => d.ID != 0 && !xKeptIDs.Contains(d.ID)).ToList())
                Dues.Remove(due);
        }

        [Transient]
        public bool IsPayed
        {
            // Also true when Dues is empty, because All holds for an empty set.
            get { return Dues.All(d => d.IsPayed); }
        }

        [Transient]
        public string Status
        {
            get { return IsPayed ? "تسويه شده".Translate() : ""; }
        }

        [Transient]
        public int EmployeeNo
        {
            get { return Employee?.EmployeeNo ?? 0; }
        }

        [Transient]
        public string EmployeeName
        {
            get { return Employee?.Name ?? ""; }
        }

        [Transient]
        public object EmployeeID
        {
            get { return Employee == null ? 0 : Employee.ID; }
            // The value must box an int; the cast throws for any other type.
            set { Employee = Get<CEmployee>((int)value); }
        }

        /// <summary>
        /// Appends dues of xDueAmount each, one month apart from xStartYM, with the last due taking
        /// what is left. Numbering restarts at 1 and Dues is not cleared first. The loop ends only
        /// when xDueAmount is positive. Example: 1000 at 300 gives dues of 300, 300, 300 and 100.
        /// </summary>
        public void ArrangeDues(double xAmount, double xDueAmount, int xStartYM)
        {
            double xRemainAmount = xAmount;
            int xDueNo = 1;
            int xDueDate = xStartYM;

            while (xRemainAmount > 0)
            {
                CWageDue xDue = new CWageDue() {Debt = this, DueNo = xDueNo++, Amount = Math.Min(xDueAmount, xRemainAmount), DueDate = xDueDate};
                Dues.Add(xDue);

                xRemainAmount -= xDue.Amount;
                xDueDate = CalrenorDateTime.AddMonthToYearMonthNumber(xDueDate, 1);
            }
        }

        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX (dbs);
            // Asking for an enumerator touches the lazily mapped Dues while the session is open,
            // so the set is loaded with the debt.
            if (Dues != null)
                Dues.GetEnumerator().Reset();
        }

        public double GetRemain(int xYear, int xMonth)
        {
            // Joins the padded year and month into a year-month number comparable with DueDate;
            // 1402 and 3 give 140203.
            int xDueDate = CalrenorOther.Val(CalrenorString.StrZero(xYear, 4) + CalrenorString.StrZero(xMonth, 2));
            double xResult = 0;
            // Counts every due after that month, paid or not.
            foreach (CWageDue xDue in Dues)
                if (xDue.DueDate > xDueDate)
                    xResult += xDue.Amount;

            return xResult;
        }

        public double GetPayed(int xYear, int xMonth)
        {
            int xDueDate = CalrenorOther.Val(CalrenorString.StrZero(xYear, 4) + CalrenorString.StrZero(xMonth, 2));
            double xResult = 0;
            // Only paid dues up to and including that month count.
            foreach (CWageDue xDue in Dues)
                if (xDue.IsPayed && xDue.DueDate <= xDueDate)
                    xResult += xDue.Amount;

            return xResult;
        }

        [Transient]
        public int StartYearMonth
        {
            get
            {
                if (Dues == null)
                    return 0;

                int xResult = 0;
                // Keeps the smallest DueDate and treats 0 as not yet set, so an empty Dues also
                // gives 0.
                foreach (CWageDue d in Dues)
                    if (xResult == 0 || d.DueDate < xResult)
                        xResult = d.DueDate;

                return xResult;
            }
        }

        [Transient]
        public string StartDate
        {
            get {
                int xStartYM = StartYearMonth;
                if (xStartYM == 0)
                    return "";

                // Appends day 01, so 140203 becomes 14020301 before it goes to CorrectDate.
                xStartYM *= 100;
                xStartYM++;
                return CalrenorDateTime.CorrectDate(xStartYM.ToString());
            }
        }

        public static IList GetList(CWageDebtGroup xGroup)
        {
            DBSession xdbs = new DBSession(false, true);
            string xHql = "from CWageDebt d where d.DebtGroup.ID = " + xGroup.ID.ToString();

            IList result = xdbs.GetList(xHql);
            xdbs.Close();
            return result;
        }

        public static List<CRptRemainDebtItem> GetRemainList(bool xRemainOnly, bool xGroupByTitle, string xFromStartDate, string xToStartDate, bool xToCurrentMonth, CAccount xDebtAccount, bool xDiffOnly)
        {
            // The current wage document sets the cut-off month: year 1402 and month 5 give 140205.
            CWageDoc xWageDoc = CHumanMgr.Instance().CurrentWageDoc;
            int xCurrentYear = xWageDoc.Year;
            int xCurrentMonth = (int)xWageDoc.Month;
            int xCurrentYearMonth = xCurrentYear * 100 + xCurrentMonth;

            List<CRptRemainDebtItem> xResult = new List<CRptRemainDebtItem>();
            DBSession xdbs = new DBSession(false, true);
            // Selects each debt through its lowest-numbered due, so each debt appears once and the
            // date filters below act on that first due's DueDate.
            string xHql = "select d.Debt from CWageDue d where d.DueNo = (select min(dm.DueNo) from CWageDue dm where dm.Debt.ID = d.Debt.ID)"; 
            if (!CalrenorOther.Empty(xFromStartDate))
                xHql += " and d.DueDate >= " + CalrenorDateTime.ToYearMonthNumber(xFromStartDate).ToString();
            if (!CalrenorOther.Empty(xToStartDate))
                xHql += " and d.DueDate <= " + CalrenorDateTime.ToYearMonthNumber(xToStartDate).ToString();
            if (xToCurrentMonth)
                xHql += " and d.DueDate <= " + xCurrentYearMonth.ToString();

            xHql += " order by " + (xGroupByTitle ? "d.Debt.DebtTitle.ID , " : "") + "d.Debt.Employee.EmployeeNo, d.Debt.ID";

            foreach (CWageDebt xDebt in xdbs.GetList(xHql))
            {
                // StartYearMonth takes the earliest DueDate, which can differ from the
                // lowest-numbered due the query filtered on.
                if (xToCurrentMonth && xDebt.StartYearMonth > xCurrentYearMonth)
                    continue;

                CRptRemainDebtItem xRptDebt = new CRptRemainDebtItem();
                // The row is a CWageDebt subclass, so the debt's values are copied into it and the
                // amount methods below read the copy.
                CalrenorOther.CopyObject(xDebt, xRptDebt);
                // Employee must be set here; its SubSb is the key used later to match account
                // balances.
                xRptDebt.SubSb = xRptDebt.Employee.SubSb;
                xRptDebt.Name = xRptDebt.EmployeeName;


                // With a cut-off, paid counts dues up to the current month and remaining is Amount
                // minus that. Otherwise both come from all dues.
                if (xToCurrentMonth)
                {
                    xRptDebt.TempPayed = xRptDebt.GetPayed(xCurrentYear, xCurrentMonth);
                    xRptDebt.TempRemain = xRptDebt.Amount - xRptDebt.TempPayed;
                }
                else
                {
                    xRptDebt.TempPayed = xRptDebt.PayedAmount;
                    xRptDebt.TempRemain = xRptDebt.RemainAmount;
                }

                if (!xRemainOnly || xRptDebt.TempRemain != 0)
                    xResult.Add(xRptDebt);
            }
            // The session is closed only after the loop, so lazily loaded dues are read while it
            // is still open.
            xdbs.Close();

            // For each subsidiary balance, every row whose employee has that SubSb gets the
            // balance in AccRemain. A nonzero balance with no matching row is added as its own
            // row, with no employee and TempRemain 0.
            if (xDebtAccount != null)
            {
                // The wage document's end date is passed only when the report is limited to the
                // current month.
                foreach (CRptSubSbRemainsItem i in xDebtAccount.GetSubSbRemains(null, xToCurrentMonth ? xWageDoc.EndDate : null))
                {
                    bool xFind = false;

                    foreach (CRptRemainDebtItem d in xResult)
                        if (d.Employee != null && d.Employee.SubSbID == i.SubSb.ID)
                        {
                            xFind = true;
                            d.AccRemain = i.Remain;
                        }
                    if (!xFind && i.Remain != 0)
                    {
                        CRptRemainDebtItem d = new CRptRemainDebtItem();
                        d.SubSb = i.SubSb;
                        d.Name = i.SubSb.Name;
                        d.AccRemain = i.Remain;
                        xResult.Add(d);
                    }
                }

                // Keeps only rows whose AccRemain differs from the sum of TempRemain over all rows
                // with the same SubSbID. Example: two debts remaining 300 and 200 against a
                // balance of 500 are both dropped; against 450, both stay.
                if (xDiffOnly)
                {
                    List<CRptRemainDebtItem> xSrc = new List<CRptRemainDebtItem>();
                    xSrc.AddRange(xResult);
                    xResult.Clear();

                    foreach (CRptRemainDebtItem x in xSrc)
                    {
                        double xSigma = 0;
                        foreach (CRptRemainDebtItem d in xSrc)
                            if (x.SubSbID == d.SubSbID)
                                xSigma += d.TempRemain;
                        if (x.AccRemain != xSigma)
                             xResult.Add(x);
                    }
                }
            }

            return xResult;
        }

        public override int Delete(DBSession xdbs)
        {
            // Deletion is refused if any due with a positive amount is ReadOnly; the message names
            // that due's month and year.
            foreach (CWageDue xDue in Dues)
                if (xDue.Amount > 0 && xDue.ReadOnly)
                    throw new Exception("به دليل صدور سند حسابداري يا بسته بودن اطلاعات ماه  " + xDue.MonthTitle + " سال " + xDue.Year.ToString() + "، وام قابل حذف نيست" );

            return base.Delete (xdbs);
        }

        public double DuesAmount
        {
            get { return Dues.Sum(x => x.Amount); }
        }

        public double PayedAmount
        {
            // PayedAmount and RemainAmount always add up to DuesAmount.
            get { return Dues.Where(x => x.IsPayed).Sum(x => x.Amount); }
        }

        public double RemainAmount
        {
            get { return Dues.Where(x => !x.IsPayed).Sum(x => x.Amount); }
        }

        public double MonthRemainAmount(CWageDoc xToWageDoc)
        {
            // Counts unpaid dues whose wage document is no later than xToWageDoc. Every unpaid due
            // needs EmployeeCycle, WageCycle and WageDoc set, or this throws.
            return Dues.Where(x => !x.IsPayed).Where(x => x.EmployeeCycle.WageCycle.WageDoc.YearMonth <= xToWageDoc.YearMonth).Sum(x => x.Amount);
        }

        /// <summary>
        /// Messages are collected through AddValidationException. The amount checks form one
        /// else-if chain, so only the first failure is reported: missing amount, then no dues, then
        /// dues not summing to Amount, then an unpaid ReadOnly due.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            // An employee with a non-empty EndDate is rejected.
            if (Employee == null)
                AddValidationException("پرسنل نامشخص است".Translate());
            else if (!CalrenorOther.Empty(Employee.EndDate))
                AddValidationException("پرسنل انتخاب شده داراي پايان کار است".Translate());

            if (DebtTitle == null)
                AddValidationException("نوع وام نامشخص است".Translate());

            if (Amount <= 0)
                AddValidationException("مبلغ وام نامشخص است".Translate());
            else if (Dues.Count == 0)
                AddValidationException("اقساط وام نامشخص است".Translate());
            else if (Amount != DuesAmount)
                AddValidationException("جمع اقساط با مبلغ وام همخواني ندارد".Translate());
            else
            {
                CWageDue xDue = Dues.FirstOrDefault(x => !x.IsPayed && x.ReadOnly);
                if (xDue != null)
                    AddValidationException("به دليل صدور سند حسابداري يا بسته بودن اطلاعات {0} سال {1} و عدم محاسبه قسط  شماره {2} در ماه مربوطه".Translate(xDue.MonthTitle, xDue.Year, xDue.DueNo));
            }
        }

        public string LogSystem => "WAGE";
        public string LogDocTitle => "وام پرسنل";
        public string LogDocDate => null;
        public long LogDocNo => ID;
        /// <summary>
        /// With no employee, the number in this text is empty, because null concatenates as empty.
        /// </summary>
        public override string LogDescription => "شماره پرسنلي " + Employee?.EmployeeNo + "؛ " + DebtTitleTitle;

        /// <summary>
        /// Returns a new unsaved debt for emp (null by default) with the same title, pay date, file
        /// number, amount, description and due schedule. DebtGroup is not copied, and each due is a
        /// new object that points at the copy.
        /// </summary>
        public CWageDebt Copy(CEmployee emp = null)
        {
            CWageDebt result = CWageDebt.New();
            result.Employee = emp;
            result.DebtTitle = DebtTitle;
            result.PayDate = PayDate;
            result.FileNo = FileNo;
            result.Amount = Amount;
            result.Dsc = Dsc;

            foreach (CWageDue due in Dues)
                result.Dues.Add(new CWageDue() { DueDate = due.DueDate, DueNo = due.DueNo, Amount = due.Amount, Debt = result});

            return result;
        }
    }
}
