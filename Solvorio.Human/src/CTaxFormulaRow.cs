using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A row of a wage cycle's tax formula set (CTaxFormula, CTaxFormula2, CTaxFormula3, each a table of its own):
    /// Expression gives the tax list's column PNo (TaxValues[PNo - 7] of each pay row); row(n) in a later row reads
    /// this row's result of the same pay row.
    /// </summary>
    public abstract class CTaxFormulaRow<T> : CPersistable, ITaxFormula where T : CTaxFormulaRow<T>
    {
        private double lastResult;

        protected CTaxFormulaRow()
        {
        }

        protected CTaxFormulaRow(string xExpression, int xRowNo, int xPNo)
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
        /// A row's default expression: the first row takes the month's taxable pay (DMM), the last the tax withheld
        /// (Maliat); the others start empty (0) for the user to fill.
        /// </summary>
        protected static string GetExpr(int xRowNo, int xLastRowNo)
        {
            return xRowNo == 1 ? "DMM" : xRowNo == xLastRowNo ? "Maliat" : "0";
        }
    }
}
