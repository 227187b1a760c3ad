/*
 * Holds one report row: an employee's number and name with a single value of any type.
 */
namespace Solvorio.Human
{
    public class CRptFastWageItem
    {
        int employeeNo;
        string employeeName;
        object itemValue;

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
        public object ItemValue
        {
            get { return this.itemValue; }
            set { this.itemValue = value; }
        }
    }
}
