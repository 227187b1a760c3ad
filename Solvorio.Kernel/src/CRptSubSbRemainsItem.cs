/*
 * Holds one report row for a CSubSb: SubSbID is 0 when none is set, and Remain is Debit minus
 * Credit, e.g. 150 − 40 = 110.
 */
using Solvorio.Common;

namespace Solvorio.Kernel
{
    public class CRptSubSbRemainsItem
    {
        public CSubSb SubSb { get; set; }

        public int SubSbID
        {
            get
            {
                return (SubSb != null) ? SubSb.ID : 0;
            }
        }

        public double Debit { get; set; }

        public double Credit { get; set; }

        public double Remain
        {
            get
            {
                return Debit - Credit;
            }
        }
    }
}
