/*
 * Carries one row of a purchase report, with document, vendor, good, quantity and money fields.
 * Net, taxed and payable amounts are derived from the stored row amounts. The good code and unit
 * name fall back between an attached IGood and values set directly on the row.
 */
using System;
using System.Collections.Generic;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.Inventory;
using Solvorio.Good;
using Solvorio.Common;

namespace Solvorio.Purchase
{
	public class CRptPurchase
	{
		public CRptPurchase()
		{
		}

		/// <summary>
		/// The good is optional, which leaves the code and unit to values set later.
		/// </summary>
		public CRptPurchase(IPerson xVendor, IGood xGood = null)
		{
			Vendor = xVendor;
			Good = xGood;
		}

		#region Doc Props

		public Int32 DocNo { get; set; }
		public String DocDate { get; set; }
		public Int32 RefDocNo { get; set; }

		public IPerson Vendor { get; set; }
        public String VendorName { get; set; }

		public Int64 SubSbCode { get; set; }
		public String SubSbName { get; set; }

		public Int64 PlaceCode { get; set; }
		public String PlaceName { get; set; }
        
        public Int64 CenterCode { get; set; }
        public String CenterName { get; set; }

        #endregion

        #region Good Props

        public IGood Good { get; set; }

        private Int64 goodCode;
        /// <summary>
        /// An attached Good's code takes priority; the stored value is used only when Good is null.
        /// </summary>
        public virtual Int64 GoodCode
        {
            get { return this.Good?.Code ?? this.goodCode; }
            set { this.goodCode = value; }
        }
        
        public virtual  String GoodName { get; set; }

        private String unitName;
        /// <summary>
        /// Reverses that priority: a non-empty stored unit takes priority, otherwise the Good's
        /// unit is used, which is null when there is no Good.
        /// </summary>
        public virtual String UnitName
        {
            get { return !unitName.Empty() ? unitName : this.Good?.UnitName; }
            set { unitName = value; }
        }

        public String Dsc { get; set; }

        public String GoodNameDsc { get; set; }

        #endregion

        #region Row Props

        public Double TotalWeight { get; set; }

        public Double Qty { get; set; }

        public Double QtyUnitAmount { get; set; }

        public Double Discount { get; set; }

        public Double RowPureAmount { get; set; }

        public Double RowDiscountAmount { get; set; }
        /// <summary>
        /// Net row amount. For example, RowPureAmount 1000 and RowDiscountAmount 100 give 900, and
        /// AmountWithTax adds a TaxAndTollAmount of 90 to give 990.
        /// </summary>
        public Double Amount { get { return this.RowPureAmount - this.RowDiscountAmount; } }

        public Double AmountWithTax { get { return this.Amount + this.TaxAndTollAmount; } }

        public Double GoodAvgAmount { get; set; }

        #endregion

        #region Payment Props

        public Double TaxAndTollAmount { get; set; }

        public Double ApxAmount { get; set; }

        public Double CurrentApxAmount { get; set; }

        /// <summary>
        /// Also adds ApxAmount; with the numbers above and an ApxAmount of 50, it gives 1040.
        /// </summary>
        public Double PayableAmount { get { return this.Amount + this.ApxAmount + this.TaxAndTollAmount; } }

        public Dictionary<Int32, Double> ApxAmounts { get; private set; }

		#endregion
	}
}
