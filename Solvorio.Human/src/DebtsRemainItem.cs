/*
 * Tracks one employee's debt and paid totals per debt title, each in its own dictionary keyed by
 * int title ID. The Add2 methods accumulate amounts. The Get methods take a string title ID, turn
 * it into the int key with CalrenorOther.Val and read 0 for titles that are not present.
 * GetRemainAmount subtracts the paid total from the debt total.
 */
using System;
using System.Collections.Generic;
using Solvorio.Kernel;
using Solvorio.Common;

namespace Solvorio.Human
{
    public class DebtsRemainItem
    {
        #region fields
        private int employeeNo;
        private string employeeName;
        private Dictionary<int, double> debtAmounts;
        private Dictionary<int, double> payedAmounts;
        #endregion

        #region props
        /// <summary>
        /// The dictionary is created on first read, so callers never get null; assigning null only
        /// means the next read starts a fresh empty dictionary.
        /// </summary>
        public Dictionary<int, double> PayedAmounts
        {
            get
            {
                if (payedAmounts == null)
                    payedAmounts = new Dictionary<int, double>();
                return payedAmounts;
            }
            set { payedAmounts = value; }
        }
        public Dictionary<int,double> DebtAmounts
        {
            get {
                if (debtAmounts == null)
                    debtAmounts = new Dictionary<int, double>();
                return debtAmounts; }
            set { debtAmounts = value; }
        }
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
        #endregion
       
        #region methods
        public double GetDebtAmount(string xDebtTitleID)
        {
            int key = CalrenorOther.Val(xDebtTitleID);
            if(!DebtAmounts.ContainsKey(key))
                return 0;            
            return Convert.ToDouble(DebtAmounts[key]);
        }
        public double GetPayedAmount(string xDebtTitleID)
        {
            int key = CalrenorOther.Val(xDebtTitleID);
            if (!PayedAmounts.ContainsKey(key))
                return 0;
            return Convert.ToDouble(PayedAmounts[key]);
        }
        /// <summary>
        /// A title with 1000 owed and 400 paid gives 600; a title with payments but no debt entry
        /// gives a negative remainder.
        /// </summary>
        public double GetRemainAmount(string xDebtTitleID)
        {
            return GetDebtAmount(xDebtTitleID) - GetPayedAmount(xDebtTitleID);
        }
        #endregion
        /// <summary>
        /// Sums into any existing entry: adding 200 and then 300 under key 3 leaves 500.
        /// </summary>
        public void Add2DebtAmount(int xKey, double xValue)
        {
            if (!DebtAmounts.ContainsKey(xKey))
            {
                DebtAmounts.Add(xKey, xValue);
                return;
            }

            DebtAmounts[xKey] += xValue;
        }
        /// <summary>
        /// Follows the same accumulating rule as Add2DebtAmount, applied to the paid totals.
        /// </summary>
        public void Add2PayedAmount(int xKey, double xValue)
        {
            if(!PayedAmounts.ContainsKey(xKey))
                {
                PayedAmounts.Add(xKey,xValue);
                return;
            }

            PayedAmounts[xKey] += xValue;
        }
	}
}
