/*
 * Holds one row of rejected goods under a CCloseBijakItem parent and fills its price terms when a
 * good code is typed in. Setting GoodCodeText finds the good and takes its unit. When the parent
 * has a customer, it also reads the price and discount from that customer's latest invoice line
 * for the good, and falls back to the default sale price list when no price is found.
 * DiscountAmount and Amount are recomputed on each read from RejectQty, UnitAmount, DiscountType
 * and Discount. Setting InitialRejectQty also seeds RejectQty and GoodIn1.
 */
using Solvorio.Good;
using Solvorio.Sale;
using System;

namespace Solvorio.Distrib
{
    public class CRejectGoodItem
    {
        public CCloseBijakItem Parent { get; set; }
        public int RowNo { get; set; }

        public IGood Good { get; set; }

        public string GoodCodeText
        {
            get { return this.Good?.Code.ToString() ?? ""; }
            set
            {
                // Convert.ToInt64 throws on non-numeric text before Good is assigned, so the
                // earlier good survives; a lookup that finds nothing sets Good to null and leaves
                // Unit and prices from the earlier good.
                this.Good = CSaleMgr.GoodFactory.GetBiz
                    ("{0}.Code=" + Convert.ToInt64(value).ToString());
                if (this.Good == null)
                    return;
                Unit = this.Good.Unit;
                // Parent must already be set here; without a customer only the unit changes, and
                // price and discount keep their previous values.
                if (Parent.Customer == null)
                    return;
                Common.DBSession s = new Common.DBSession(false, true);
                // The newest invoice line by document date for this customer and good comes first,
                // so the price and discount follow the last sale.
                object res = s.GetFirstResult("Select i.UnitAmount, i.DiscountType, i.ItemDiscount " +
                    "From " + typeof(CSaleDocItem).Name + " i " +
                    "Where i.SaleDoc.class=" + CSaleMgr.SaleDocTypeFactory.InvoiceType?.ToString() +
                        " And i.SaleDoc.Customer.ID=" + Parent.Customer.ID.ToString() + 
                        " And i.Good.ID=" + this.Good.ID.ToString() + 
                        " Order By i.SaleDoc.GenericDoc.DocDate Desc");
                if (res != null)
                {
                    object[] row = res as object[];
                    UnitAmount = Convert.ToDouble(row[0]);
                    DiscountType = (EDiscountType)Convert.ToInt32(row[1]);
                    Discount = Convert.ToDouble(row[2]);
                }
                else
                {
                    // With no earlier invoice, price and discount are cleared but DiscountType
                    // keeps whatever value it had.
                    UnitAmount = 0.0;
                    Discount = 0.0;
                }
                // Also reached when the last invoice carried a zero price.
                if (UnitAmount == 0.0)
                {
                    int defStlPriceId = Solvorio.Good.CGoodMgr.Instance().DefaultSalePriceID;
                    // A zero ID means no default price list, so UnitAmount stays 0; among several
                    // price items for the good, the highest ID wins, and a missing row converts to
                    // 0.
                    if (defStlPriceId != 0)
                        UnitAmount = Convert.ToDouble(s.GetFirstResult("Select i.UnitPrice " +
                            "From " + typeof(CSalePriceItem).Name + " i " +
                            "Where i.SalePrice.ID=" + defStlPriceId.ToString() +
                                " And i.Good.ID=" + this.Good.ID.ToString() +
                                " Order By i.ID Desc"));
                }
                s.Close();
            }
        }

        public string GoodCodeName
        {
            get
            {
                if (this.Good != null)
                    return this.Good.CodeName;
                else
                    return "";
            }
        }

        public string GoodName
        {
            get { return this.Good?.Name ?? ""; }
        }

        public CGoodUnit Unit { get; set; }
        public string UnitName
        {
            get
            {
                if (Unit != null)
                    return Unit.Name;
                else
                    return "";
            }
        }

        public string PackingName
        {
            get
            {
                if (Packing != null)
                    return Packing.Name;
                else
                    return UnitName;
            }
        }
        public CPacking Packing { get; set; }
        public int PackingID
        {
            get
            {
                if (Packing != null)
                    return Packing.ID;
                else
                    return 0;
            }
        }
        public double UnitAmount { get; set; }
        public EDiscountType DiscountType { get; set; }
        public double Discount { get; set; }
        public double DiscountAmount
        {
            get
            {
                // AMOUNT is a whole-line sum, PERCENTAGE is taken of the line total (qty 10, price
                // 5, 20% gives 10), and any other type is per unit (qty 10, discount 1.5 gives
                // 15).
                if (this.DiscountType == EDiscountType.AMOUNT)
                    return this.Discount;
                else if (this.DiscountType == EDiscountType.PERCENTAGE)
                    return Math.Round(this.RejectQty * this.UnitAmount *
                        this.Discount / 100.0, MidpointRounding.AwayFromZero);
                else
                    return Math.Round(this.RejectQty * this.Discount, MidpointRounding.AwayFromZero);
            }
        }
        public virtual double Amount
        {
            get
            {
                // Rounded to whole units with halves going away from zero; e.g. 10 × 5 − 10 gives
                // 40.
                return Math.Round(this.RejectQty * this.UnitAmount - this.DiscountAmount, MidpointRounding.AwayFromZero);
            }
        }

        public string DiscountTypeChar
        {
            get
            {
                if (DiscountType == EDiscountType.AMOUNT)
                    return "$";
                else if (DiscountType == EDiscountType.PERCENTAGE)
                    return "%";
                else
                    return "#";
            }

            set
            {
                // Any text other than "%" or "$" becomes OTHER, which reads back as "#".
                DiscountType = value == "%" ? EDiscountType.PERCENTAGE :
                    (value == "$" ? EDiscountType.AMOUNT : EDiscountType.OTHER);
            }
        }

        public double GoodOut { get; set; }
        public double InvoiceQty { get; set; }
        public double RejectInvoiceQty { get; set; }

        private double initialRejectQty;
        public double InitialRejectQty 
        {
            get { return this.initialRejectQty;  }
            // Setting this resets RejectQty and GoodIn1 to the same value; later edits to those
            // two leave the initial value alone.
            set
            {
                this.initialRejectQty = value;
                this.RejectQty = value;
                this.GoodIn1 = value;
            }
        }
        public double RejectQty { get; set; }
        public double GoodIn1 { get; set; }
        public double GoodIn2 { get; set; }

    }
}
