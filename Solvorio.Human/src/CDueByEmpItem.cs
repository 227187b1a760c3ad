/*
 * Carries plain values for one row of an employee's debt and amounts, with two display strings.
 * EmployeeTitle gives "number - name", so 7 and "X" give "7 - X". EmployeeTitleSubSb appends a
 * translated label and the sub code.
 */
using Solvorio.Resource;

namespace Solvorio.Human
{
    public class CDueByEmpItem
    {
        public double DebtAmount { get; set; }
        public int EmployeeNo { get; set; }
        public long EmployeeSubSbCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeTitle => $"{EmployeeNo.ToString()} - {EmployeeName}";

        public string EmployeeTitleSubSb => $"{EmployeeNo.ToString()} - {EmployeeName} - { CalrenorExtensionMethods.Translate("تفصيلي")} : {EmployeeSubSbCode.ToString()}";

        public int DebtID { get; set; }
        public string DebtName { get; set; }
        public double DueAmount { get; set; }
        public double Remain { get; set; }
    }
}
