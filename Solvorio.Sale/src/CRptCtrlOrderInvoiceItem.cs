/*
 * Holds one row of a report that compares what was ordered with what was invoiced, for one
 * customer and one good.
 */
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Sale
{
    public class CRptCtrlOrderInvoiceItem
    {
        public int OrderNo { get; set; }
        public string OrderDate { get; set; }
        public int CustomerID { get; set; }
        public string CustomerName { get; set; }
        public long GoodCode { get; set; }
        public string GoodName { get; set; }
        public double OrderQty { get; set; }
        public double InvoiceQty { get; set; }
        /// <summary>
        /// Computed on each read and not stored; for example, ordered 10 and invoiced 4 gives 6.
        /// </summary>
        public double RemainQty => OrderQty - InvoiceQty;
    }
}
