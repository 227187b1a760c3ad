/*
 * Row of the remaining-debt report: a copy of one CWageDebt plus its computed paid and remaining
 * amounts, an account balance and the subsidiary the row is matched on.
 */
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
    public class CRptRemainDebtItem : CWageDebt
    {
        public double TempRemain { get; set; }
        public double TempPayed { get; set; }
        public double AccRemain { get; set; }
        public CSubSb SubSb { get; set; }
        public int SubSbID => SubSb?.ID ?? 0 ;
        public long SubSbCode => SubSb?.Code ?? 0;

        public string Name { get; set; }
    }
}
