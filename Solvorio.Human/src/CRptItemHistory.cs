/*
 * Holds one employee's number and name with values keyed by wage document ID.
 */
using System.Collections;

namespace Solvorio.Human
{
    public class CRptItemHistory
    {
        int employeeNo;
        string employeeName;
        Hashtable items;
        public int EmployeeNo
        {
            get { return this.employeeNo; }
            set { this.employeeNo = value; }
        }
        public string EmployeeName
        {
            get { return this.employeeName; }
            set { this.employeeName = value; }
        }
        public object GetItem(string xWageDocID)
        {
            // Parses the ID text with CalrenorOther.Val and looks it up; Hashtable gives null for
            // a missing key.
            return this.items[Solvorio.Common.CalrenorOther.Val(xWageDocID)];
        }
        public object this[int xWageDocID]
        {
            get { return this.GetItem(xWageDocID.ToString()); }
        }
        public void AddItemValue(int xWageDocID, object value)
        {
            // The table is created on the first add; adding an ID that is already present throws
            // ArgumentException.
            if (this.items == null)
                this.items = new Hashtable();
            this.items.Add(xWageDocID, value);
        }
    }
}
