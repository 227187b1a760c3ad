/*
 * One instalment of an employee debt: the due month is stored as a yyyymm integer, and the
 * instalment counts as paid once it is linked to an employee cycle. Its editability follows that
 * cycle's wage cycle.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Human {
    public class CWageDue : CPersistable {
        public CWageDebt Debt { get; set; }
        public int DueNo { get; set; }
        public int DueDate { get; set; }
        public double Amount { get; set; }
        [ExportPostponeAttribute]
        public CEmployeeCycle EmployeeCycle { get; set; }
        public int EmployeeCycleID { get { return EmployeeCycle?.ID ?? 0; } }
        public string Title {
            get {
                return "قسط {0}".Translate(Debt.DebtTitle?.Title);
            }
        }
        /// <summary>
        /// An unlinked due stays editable; a linked one follows its wage cycle.
        /// </summary>
        public bool Editable {
            get {
                return EmployeeCycle?.WageCycle?.Editable ?? true;
            }
        }
        public bool ReadOnly { get { return !Editable; } }
        public bool IsPayed { get { return EmployeeCycle != null; } }
        public string IsPayedTitle {
            get {
                if (!IsPayed) return "خير";
                else return "بلي";
            }
        }
        /// <summary>
        /// DueDate is split as yyyymm: 140305 gives year 1403 and month 5.
        /// </summary>
        public int Year { get { return DueDate / 100; } }
        public int Month { get { return DueDate % 100; } }
        public string MonthTitle { get { return CalrenorDateTime.GetShamsiMonth(Month); } }
        public string DebtName { get { return Debt?.DebtTitleTitle ?? ""; } }
        public string DebtFileNo { get { return Debt?.FileNo ?? ""; } }
        public double DebtAmount { get { return Debt?.Amount ?? 0; } }
        /// <summary>
        /// The year and month are padded to four and two digits and joined into the yyyymm form, so
        /// 1403 and 5 give 140305, which is compared with DueDate.
        /// </summary>
        public static IList<CWageDue> GetList(int xEmployeeID, int xYear, int xMonth) {
            return GetList<CWageDue>(String.Format("{{0}}.Debt.Employee={0} and {{0}}.DueDate=", xEmployeeID) +
                 CalrenorString.StrZero(xYear, 4) + CalrenorString.StrZero(xMonth, 2));
        }
        /// <summary>
        /// True when the employee has any due whose yyyymm is later than the given month.
        /// </summary>
        public static bool ExistDueAfter(int xEmployeeID, int xYear, int xMonth) {
            return Exist<CWageDue>(String.Format("{{0}}.Debt.Employee={0} and {{0}}.DueDate>", xEmployeeID) +
                 CalrenorString.StrZero(xYear, 4) + CalrenorString.StrZero(xMonth, 2));
        }
    }
}
