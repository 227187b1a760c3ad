using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A wage document's tax list for one tax branch; a disabled one turns off the checks of the tax list.
    /// </summary>
    public class CTaxSummary : CPersistable
    {
        public CWageDoc WageDoc { get; set; }
        public CTaxBranch TaxBranch { get; set; }
        public bool Disabled { get; set; }

        public static CTaxSummary Get(int xWageDocID)
        {
            return Get<CTaxSummary>(Condition.MakeNumeric("{0}.WageDoc", xWageDocID));
        }
    }
}
