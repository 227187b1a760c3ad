/*
 * Holds one row of a goods summary and splits its quantity into whole boxes and loose units.
 * QtyInBox is QtyInVase times VaseInPack when a packing is set, and otherwise the stored value.
 * BoxQty and RemainQty divide only when a packing exists. GoodNameDsc joins the good's name with
 * the description.
 */
using Solvorio.Sale;

using System;

namespace Solvorio.Distrib
{
    public class CSummarizeGoodItem
    {
        public int RowNo { get; set; }
        public double Weight { get; set; }
        public Solvorio.Good.IGood Good { get; set; }

        public double PackCount { get; set; }

        private double qty;
        public double Qty
        {
            get { return this.qty; }
            set { this.qty = value; }
        }
        public double InvoiceQty { get; set; }
        public double RejectInvoiceQty { get; set; }

        private double qtyInBox;
        public double QtyInBox
        {
            get
            {
                // Whenever Packing is set, the stored qtyInBox is ignored, so the setter then
                // changes nothing that is read back; e.g. 6 per vase and 4 vases gives 24.
                if (this.Packing != null)
                    return this.Packing.QtyInVase * this.Packing.VaseInPack;
                else
                    return this.qtyInBox;
            }
            set { this.qtyInBox = value; }
        }
        public Solvorio.Good.CGoodUnit Unit { get; set; }
        public Solvorio.Good.CPacking Packing { get; set; }
        public int PackingID
        {
            get
            {
                if (this.Packing == null)
                    return 0;
                else
                    return this.Packing.ID;
            }
        }
        public string PackingName
        {
            get
            {
                // Returns null rather than an empty string when there is no packing, unlike
                // UnitName.
                if (this.Packing == null)
                    return null;
                else
                    return this.Packing.Name;
            }
        }
        public string Dsc { get; set; }

        public long GoodCode
        {
            get
            {
                if (this.Good != null)
                    return this.Good.Code;
                else return 0;
            }
        }
        public string GoodNameDsc
        {
            get
            {
                // E.g. name "Tea" and Dsc "Large" gives "Tea - Large"; a null Dsc adds no
                // separator.
                return (this.Good == null ? "" : this.Good.Name) +
                    (this.Dsc == null ? "" : " - " + this.Dsc);
            }
        }
        public string UnitName
        {
            get
            {
                if (this.Unit != null)
                    return this.Unit.Name;
                else
                    return "";
            }
        }

        /// <summary>
        /// Divides by the QtyInBox getter, so the packing's box size is used; e.g.
        /// 50 / 24 gives 2 boxes.
        /// </summary>
        public double BoxQty
        {
            get
            {
                if (this.Packing != null)
                    return Math.Truncate(this.qty / this.QtyInBox);
                else
                    return 0.0;
            }
        }
        /// <summary>
        /// Remainder by the same box size, e.g. 50 % 24 gives 2; without a packing all of
        /// Qty is loose.
        /// </summary>
        public double RemainQty
        {
            get
            {
                if (this.Packing != null)
                    return this.qty % this.QtyInBox;
                else
                    return this.qty;
            }
        }

        public double Amount { get; set; }

        public Kernel.CSubSb SubSb { get; set; }
    }
}
