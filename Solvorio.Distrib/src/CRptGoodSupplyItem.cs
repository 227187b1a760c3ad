/*
 * Carries one good's row of a supply report as plain settable figures: quantities out, in,
 * decreased, increased, rejected and sold, plus code, name, unit, unit price and amount.
 */
using Solvorio.Sale;
using Solvorio.Good;


namespace Solvorio.Distrib
{
    public class CRptGoodSupplyItem
    {
        public double QtyGoodOut { get; set; }
        public double QtyGoodIn { get; set; }
        public double DecQty { get; set; }
        public double IncQty { get; set; }
        public double RejectQtyOut { get; set; }
        public double RejectQtyIn { get; set; }
        public double QtyOut { get; set; }
        public double QtyIn { get; set; }
        public double QtySelled { get; set; }

        public long GoodCode { get; set; }
        public string GoodName { get; set; }

        public double Qty { get; set; }

        public string UnitName { get; set; }

        public double UnitAmount { get; set; }

        public double Amount { get; set; }
    }
}
