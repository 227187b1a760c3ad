/*
 * Holds one line of a sale report: document numbers and date, customer, good, quantities and the
 * row's amounts. Good code and unit name choose between stored values and the attached good, and
 * Amount, AmountWithTax and PayableAmount are derived from stored amounts on each read.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;

namespace Solvorio.Sale
{
    public class CRptSale
    {
        public CRptSale()
        {
        }

        /// <summary>
        /// Either argument may be null; only these two references are set.
        /// </summary>
        public CRptSale(IPerson xCustomer, IGood xGood = null)
        {
            Customer = xCustomer;
            Good = xGood;
        }

        public int DocNo { get; set; }
        public string DocDate { get; set; }
        public int RefDocNo { get; set; }
        public IPerson Customer { get; set; }
        public string CustomerName { get; set; }        
        public IGood Good { get; set; }
        long goodCode;
        public virtual long GoodCode
        {
            // The attached good's code wins; the stored code is used only when no good is set.
            get { return Good?.Code ?? goodCode; }
            set { goodCode = value; }
        }
        public virtual string GoodName { get; set; }
        string unitName;
        public virtual string UnitName
        {
            get
            {
                // A stored unit name wins unless CalrenorOther.Empty rejects it; then the good's
                // unit name, or null when no good is set.
                if (!CalrenorOther.Empty(unitName))
                    return unitName;
                else
                    return Good?.UnitName ?? (string)null;
            }
            set
            {
                unitName = value;
            }
        }
        public string GoodNameDsc { get; set; }
        public double TotalWeight { get; set; }
        public double Qty { get; set; }
        public double QtyUnitAmount { get; set; }
        public double Discount { get; set; }
        public double RowPureAmount { get; set; }
        public double RowDiscountAmount { get; set; }
        public double MakingAmount { get; set; }
        public double BenefitAmount { get; set; }

        public object CustomValue { set; get; }
        public string CustomValueTitle { set; get; }
        /// <summary>
        /// Example: pure 1000, discount 100, tax 90 and apx 50 give Amount 900, AmountWithTax 990
        /// and PayableAmount 1040.
        /// </summary>
        public double Amount => RowPureAmount - RowDiscountAmount;
        public double AmountWithTax => Amount + TaxAndTollAmount;
        public double GoodAvgAmount { get; set; }
        public double TaxAndTollAmount { get; set; }
        public double ApxAmount { get; set; }
        public double CurrentApxAmount { get; set; }
        // مبلغ پرداختني = مبلغ + هزينه فاكتور
        public double PayableAmount => Amount + ApxAmount + TaxAndTollAmount;
    }
}
