/*
 * Stores one employee's report values keyed by int base-item ID, along with the employee, title,
 * place, center and project taken from an employee cycle. Values are written through the int
 * indexer and read through GetItem, which turns a string ID into the same int key; GetDisplayValue
 * formats the value it reads.
 */
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
    /// <summary>
    /// CRptWageDoc works like in Accounting; each possible column in the
    /// report is a number here in the values array
    /// </summary>
    public class CRptWageDoc
    {
        private readonly Dictionary<int, double> htValues;

        public CRptWageDoc() { htValues = new Dictionary<int, double>(); }

        /// <summary>
        /// Copies the references from the cycle; EmployeeCount is not set here and stays 0 until it
        /// is assigned.
        /// </summary>
        public CRptWageDoc(CEmployeeCycle ec)
            : this()
        {
            Employee = ec.Employee;
            EmployeeTitle = ec.EmployeeTitle;
            Place = ec.Place;
            Center = ec.Center;
            Project = ec.Project;
        }


        #region props
        public CEmployee Employee { get; set; }

        public CCenter Center { get; set; }

        public CProject Project { get; set; }

        public CPlace Place { get; set; }

        public CEmployeeTitle EmployeeTitle { get; set; }

        public int EmployeeCount { get; set; }
        #endregion

        #region methods

        public double GetItem(string xBaseItemID)
        {
            int key = CalrenorOther.Val(xBaseItemID);

            // A missing ID reads as 0 instead of throwing, so unset columns show as zero.
            if (!htValues.ContainsKey(key))
                return 0;

            return htValues[key];
        }

        public double this[int xBaseItemID]
        {
            get { return GetItem(xBaseItemID.ToString()); }
            // Writing replaces any earlier value for the ID rather than adding to it.
            set {
                if (!htValues.ContainsKey(xBaseItemID))
                    htValues.Add(xBaseItemID, value);
                else htValues[xBaseItemID] = value;
            }
        }

        public object GetDisplayValue(string xBaseItemID)
        {
            return CEmployeeCycle.GetDisplayValue(xBaseItemID, GetItem(xBaseItemID));
        }
        
        #endregion
    }
}
