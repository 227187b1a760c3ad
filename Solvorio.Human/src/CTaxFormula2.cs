namespace Solvorio.Human
{
    /// <summary>
    /// A row of the tax formula set from 1395 to 1402 (24 rows).
    /// </summary>
    public class CTaxFormula2 : CTaxFormulaRow<CTaxFormula2>
    {
        public CTaxFormula2()
        {
        }

        public CTaxFormula2(string xExpression, int xRowNo, int xPNo) : base(xExpression, xRowNo, xPNo)
        {
        }

        public static string GetExpr(int xRowNo) => GetExpr(xRowNo, 24);
    }
}
