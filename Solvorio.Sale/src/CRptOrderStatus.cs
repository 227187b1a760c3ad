/*
 * Holds one row of a sale order status report: a good with its ordered and delivered quantities, a
 * delivery document's number, date, unit price and quantity, and the order and customer it belongs
 * to. Each stored value sits in a private field behind a plain property, and RemainedQty, GoodDsc
 * and Amount are computed from the others on each read.
 */
using Solvorio.Resource;

namespace Solvorio.Sale
{
    public class CRptOrderStatus
    {
        int goodID;
        long goodCode;
        string goodName;
        string unitName;
        double totalDeliveriedQty;
        double qty;
        string invoiceNos;
        double deliveriedQty;
        string docDate;
        int docNo;
        string inputUnitName;
        double unitAmount;
        string dsc;
        int orderNo;
        string customerName;
        int customerID;
        string orderDate;
        
        public int GoodID { get => goodID; set => goodID = value; }
        public long GoodCode { get => goodCode; set => goodCode = value; }
        public string GoodName { get => goodName; set => goodName = value; }
        public string UnitName { get => unitName; set => unitName = value; }
        public double TotalDeliveriedQty { get => totalDeliveriedQty; set => totalDeliveriedQty = value; }
        public double Qty { get => qty; set => qty = value; }
        /// <summary>
        /// Example: 10 ordered and 4 delivered in total leave 6; the result goes negative when more
        /// was delivered than ordered.
        /// </summary>
        public double RemainedQty => Qty - TotalDeliveriedQty;
        public string InvoiceNos { get => invoiceNos; set => invoiceNos = value; }
        /// <summary>
        /// Each label goes through ResourceMgr, while code, name, quantities and unit name are
        /// appended as they are.
        /// </summary>
        public string GoodDsc => ResourceMgr.Instance().GetString("كالا: ") + GoodCode + " " + GoodName + ResourceMgr.Instance().GetString("؛ مقدار سفارش: ") + Qty + " " + UnitName + ResourceMgr.Instance().GetString("؛ مقدار تحويل شده: ") + TotalDeliveriedQty + " " + UnitName;
        public double DeliveriedQty { get => deliveriedQty; set => deliveriedQty = value; }
        public string DocDate { get => docDate; set => docDate = value; }
        public int DocNo { get => docNo; set => docNo = value; }
        public string InputUnitName { get => inputUnitName; set => inputUnitName = value; }
        public double UnitAmount { get => unitAmount; set => unitAmount = value; }
        /// <summary>
        /// Uses this document's delivered quantity, not the total, so 3 delivered at 250 gives 750.
        /// </summary>
        public double Amount => UnitAmount * DeliveriedQty;
        public string Dsc { get => dsc; set => dsc = value; }
        public int OrderNo { get => orderNo; set => orderNo = value; }
        public string CustomerName { get => customerName; set => customerName = value; }
        public int CustomerID { get => customerID; set => customerID = value; }
        public string OrderDate { get => orderDate; set => orderDate = value; }
    }
}
