/*
 * Plain data row holding an employee number, a name and five numeric figures for a report; it has
 * no logic of its own.
 */
namespace Solvorio.Human
{
    public class CRptEmpLeaveItem
    {
        public int EmployeeNo { get; set; }
        public string EmployeeName { get; set; }
        public double Bmrk { get; set; }
        public double Old { get; set; }
        public double Approved { get; set; }
        public double Used { get; set; }
        public double Remain { get; set; }
    }
}
