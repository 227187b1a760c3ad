namespace Solvorio.Human
{
    /// <summary>
    /// A row of the tax formula set from 1403 on (33 rows).
    /// </summary>
    public class CTaxFormula3 : CTaxFormulaRow<CTaxFormula3>
    {
        public CTaxFormula3()
        {
        }

        public CTaxFormula3(string xExpression, int xRowNo, int xPNo) : base(xExpression, xRowNo, xPNo)
        {
        }

        public string Title { get; set; }
        /// <summary>The expression the tax form requires in this row.</summary>
        public string RequiredText => GetExpr(RowNo);
        public double Amount { get => amount; set => amount = value; }
        private double amount;

        public static string GetExpr(int xRowNo) => GetExpr(xRowNo, 33);

        public static CTaxFormula3 New(CWageCycle xWageCycle)
        {
            return new CTaxFormula3 { WageCycle = xWageCycle, Expression = "0" };
        }

        public void Validate()
        {
            if (WageCycle == null)
                throw new Solvorio.Common.CException("دوره حقوقي نامشخص است");
            if (PNo < 7 || PNo > 39)
                throw new Solvorio.Common.CException("شماره ستون بايد بين 7 و 39 باشد");
            if (Solvorio.Common.CalrenorOther.Empty(Expression))
                throw new Solvorio.Common.CException("عبارت نامشخص است");
        }
    }
}
