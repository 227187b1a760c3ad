/*
 * Report row that pairs an employee with a Kernel CGenLdItem; it holds no logic.
 */
namespace Solvorio.Human
{
    public class CRptChkEmpGenLdItem
    {
        public CEmployee Employee { get; set; }
        public Solvorio.Kernel.CGenLdItem GenLdItem { get; set; }
    }
}
