namespace Solvorio.Human
{
    /// <summary>
    /// A row of the tax formula set before 1395 (18 rows).
    /// </summary>
    public class CTaxFormula : CTaxFormulaRow<CTaxFormula>
    {
        public CTaxFormula()
        {
        }

        public CTaxFormula(string xExpression, int xRowNo, int xPNo) : base(xExpression, xRowNo, xPNo)
        {
        }

        public static string GetExpr(int xRowNo) => GetExpr(xRowNo, 18);
    }
}
