/*
 * Holds one row of a purchase order status report for a single good. It carries the ordered
 * quantity, the quantity delivered so far, and details of one delivery along with its order and
 * vendor. Everything is plain settable state except three derived values: the remaining quantity,
 * the delivery amount and a localized one-line description of the good.
 */
using System.Text;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.Inventory;
using Solvorio.Resource;

namespace Solvorio.Purchase
{
    public class CRptOrderStatus
    {
        private int goodID;
        public int GoodID
        {
            get { return goodID; }
            set { goodID = value; }
        }

        private long goodCode;
        public long GoodCode
        {
            get { return goodCode; }
            set { goodCode = value; }
        }

        private string goodName;
        public string GoodName
        {
            get { return goodName; }
            set { goodName = value; }
        }

        private string unitName;
        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        private double totalDeliveriedQty;
        public double TotalDeliveriedQty
        {
            get { return totalDeliveriedQty; }
            set { totalDeliveriedQty = value; }
        }

        private double qty;
        public double Qty
        {
            get { return qty; }
            set { qty = value; }
        }
        /// <summary>
        /// Ordered minus total delivered. For example, Qty 10 and TotalDeliveriedQty 4 give 6, and
        /// over-delivery gives a negative value.
        /// </summary>
        public double RemainedQty
        {
            get { return this.Qty - this.TotalDeliveriedQty; }
        }

        private string invoiceNos;
        public string InvoiceNos
        {
            get { return invoiceNos; }
            set { invoiceNos = value; }
        }

        /// <summary>
        /// Each label fragment is looked up through ResourceMgr. The code, name and numbers are
        /// appended as they are, using default ToString formatting, and both quantities are shown
        /// in UnitName.
        /// </summary>
        public string GoodDsc
        {
            get
            {
                return ResourceMgr.Instance().GetString("كالا: ") +
                        this.GoodCode.ToString() + " " + this.GoodName +
                        ResourceMgr.Instance().GetString("؛ مقدار سفارش: ") +
                        this.Qty.ToString() + " " + this.UnitName +
                        ResourceMgr.Instance().GetString("؛ مقدار تحويل شده: ") +
                        this.TotalDeliveriedQty.ToString() + " " + this.UnitName;
            }
        }

        /// <summary>
        /// Quantity for this row's delivery. It is kept apart from TotalDeliveriedQty, which is the
        /// value RemainedQty uses.
        /// </summary>
        private double deliveriedQty;
        public double DeliveriedQty
        {
            get { return deliveriedQty; }
            set { deliveriedQty = value; }
        }

        private string docDate;
        public string DocDate
        {
            get { return docDate; }
            set { docDate = value; }
        }

        private int docNo;
        public int DocNo
        {
            get { return docNo; }
            set { docNo = value; }
        }

        /// <summary>
        /// Separate from UnitName; GoodDsc uses only UnitName.
        /// </summary>
        private string inputUnitName;
        public string InputUnitName
        {
            get { return inputUnitName; }
            set { inputUnitName = value; }
        }

        private double unitAmount;
        public double UnitAmount
        {
            get { return unitAmount; }
            set { unitAmount = value; }
        }

        /// <summary>
        /// Priced on this row's DeliveriedQty, not the total: UnitAmount 2.5 and DeliveriedQty 4
        /// give 10.
        /// </summary>
        public double Amount
        {
            get { return this.UnitAmount * this.DeliveriedQty; }
        }

        private string dsc;
        public string Dsc
        {
            get { return dsc; }
            set { dsc = value; }
        }

        private int orderNo;
        public int OrderNo
        {
            get { return orderNo; }
            set { orderNo = value; }
        }

        private string vendorName;
        public string VendorName
        {
            get { return vendorName; }
            set { vendorName = value; }
        }

        private int vendorID;
        public int VendorID
        {
            get { return vendorID; }
            set { vendorID = value; }
        }

        private string orderDate;
        public string OrderDate
        {
            get { return orderDate; }
            set { orderDate = value; }
        }
    }
}
