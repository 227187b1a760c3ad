/*
 * Accumulates one agent activity report row for a sale document and good, optionally tied to a
 * sale good leaf. Both constructors copy SaleDoc and Good from the item and start Qty and Amount
 * at zero for later summing.
 */
using Solvorio.Good;
using Solvorio.Sale;


namespace Solvorio.Distrib
{
    public class CRptAgentActivities
    {
        public CRptAgentActivities(CSaleDocItem ii)
        {
            SaleDoc = ii.SaleDoc;
            Good = ii.Good;
            Qty = 0;
            Amount = 0;
        }

        public CRptAgentActivities(ISaleGoodLeaf leaf, CSaleDocItem ii)
        {
            Leaf = leaf;
            SaleDoc = ii.SaleDoc;
            Good = ii.Good;
            Qty = 0;
            Amount = 0;
        }

        public ISaleGoodLeaf Leaf { get; set; }
        public IGood Good { get; set; }
        public CAbstractSaleDoc SaleDoc { get; set; }
        public int SaleDocCount { get; set; }
        public double Qty { get; set; }
        public double Amount { get; set; }
    }
}
