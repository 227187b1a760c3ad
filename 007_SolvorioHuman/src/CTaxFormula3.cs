using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A row of the tax formula set of a wage cycle from 1403 on: Expression gives the tax list's column PNo
    /// (TaxValues[PNo - 7] of each pay row); row(n) in a later row reads this row's result of the same pay row.
    /// </summary>
    public class CTaxFormula3 : CPersistable, ITaxFormula
    {
        private double lastResult;

        public CTaxFormula3()
        {
        }

        public CTaxFormula3(string xExpression, int xRowNo, int xPNo)
        {
            Expression = xExpression;
            RowNo = xRowNo;
            PNo = xPNo;
        }

        public CWageCycle WageCycle { get; set; }
        public int RowNo { get; set; }
        public int PNo { get; set; }
        public string Expression { get; set; }
        public string Title { get; set; }
        public double Amount { get => amount; set => amount = value; }
        private double amount;

        public double TempResult { get => lastResult; set => lastResult = value; }

        /// <summary>
        /// The row's default expression: the first row takes the month's taxable pay (DMM), the last the tax withheld
        /// (Maliat); the others start empty (0) for the user to fill.
        /// </summary>
        public static string GetExpr(int xRowNo)
        {
            return xRowNo == 1 ? "DMM" : xRowNo == 33 ? "Maliat" : "0";
        }

        public static CTaxFormula3 New(CWageCycle xWageCycle)
        {
            return new CTaxFormula3 { WageCycle = xWageCycle, Expression = "0" };
        }

        public void Validate()
        {
            if (WageCycle == null)
                throw new CException("دوره حقوقي نامشخص است");
            if (PNo < 7 || PNo > 39)
                throw new CException("شماره ستون بايد بين 7 و 39 باشد");
            if (CalrenorOther.Empty(Expression))
                throw new CException("عبارت نامشخص است");
        }
    }
}
