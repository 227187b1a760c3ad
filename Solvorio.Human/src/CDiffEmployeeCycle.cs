using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A back-pay row of a diff month: for one employee's row of an earlier month, what the recalculation with the
    /// diff month's values adds to each calculated item and tax value.
    /// </summary>
    public class CDiffEmployeeCycle : CEmployeeValues
    {
        public CWageCycle WageCycle { get; set; }
        public CEmployeeCycle EmployeeCycle { get; set; }
    }
}
