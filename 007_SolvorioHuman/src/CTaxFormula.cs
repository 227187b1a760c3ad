using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A row of the tax formula set of a wage cycle before 1395: Expression gives the tax list's column PNo
    /// (TaxValues[PNo - 7] of each pay row); row(n) in a later row reads this row's result of the same pay row.
    /// </summary>
    public class CTaxFormula : CPersistable, ITaxFormula
    {
        private double lastResult;

        public CTaxFormula()
        {
        }

        public CTaxFormula(string xExpression, int xRowNo, int xPNo)
        {
            Expression = xExpression;
            RowNo = xRowNo;
            PNo = xPNo;
        }

        public CWageCycle WageCycle { get; set; }
        public int RowNo { get; set; }
        public int PNo { get; set; }
        public string Expression { get; set; }

        public double TempResult { get => lastResult; set => lastResult = value; }

        /// <summary>
        /// The row's default expression: the first row takes the month's taxable pay (DMM), the last the tax withheld
        /// (Maliat); the others start empty (0) for the user to fill.
        /// </summary>
        public static string GetExpr(int xRowNo)
        {
            return xRowNo == 1 ? "DMM" : xRowNo == 18 ? "Maliat" : "0";
        }
    }
}
