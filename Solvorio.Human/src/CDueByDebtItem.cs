/*
 * Carries plain values for one row: an employee's number, name and sub code, a debt's ID and name,
 * and three amounts.
 */
namespace Solvorio.Human
{
    public class CDueByDebtItem
    {
        public double DebtAmount { get; set; }
        public int EmployeeNo { get; set; }
        public long EmployeeSubSbCode { get; set; }
        public string EmployeeName { get; set; }
        public int DebtID { get; set; }
        public string DebtName { get; set; }
        public double DueAmount { get; set; }
        public double Remain { get; set; }
    }
}
