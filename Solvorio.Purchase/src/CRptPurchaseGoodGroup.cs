/*
 * Accumulates purchase totals for one vendor and one good tree node, and derives a payable amount
 * from them.
 */
using System;
using Solvorio.Tree;
using Solvorio.Person;

namespace Solvorio.Purchase
{
	public class CRptPurchaseGoodGroup
	{
		private Solvorio.Kernel.IPerson vendor;
		private ITreeNode goodNode;
		private Double qty;
		private Double amount;
		private Double discountAmount;
		private Double taxAndTollAmount;

		/// <summary>
		/// The vendor is stored under its IPerson type, so the Vendor setter accepts any person.
		/// </summary>
		public CRptPurchaseGoodGroup(IVendor xVendor, ITreeNode xGoodNode)
		{
			vendor = xVendor;
			goodNode = xGoodNode;
		}

		public Solvorio.Kernel.IPerson Vendor
		{
			get { return vendor; }
			set { vendor = value; }
		}

		public ITreeNode GoodNode
		{
			get { return goodNode; }
			set { goodNode = value; }
		}

		public Double Qty
		{
			get { return qty; }
			set { qty = value; }
		}

		public Double Amount
		{
			get { return amount; }
			set { amount = value; }
		}

		public Double DiscountAmount
		{
			get { return discountAmount; }
			set { discountAmount = value; }
		}

		public Double TaxAndTollAmount
		{
			get { return taxAndTollAmount; }
			set { taxAndTollAmount = value; }
		}

		/// <summary>
		/// DiscountAmount plays no part: Amount 500 and TaxAndTollAmount 45 give 545, whatever the
		/// discount.
		/// </summary>
		public Double PayAmount
		{
			get { return this.amount + this.taxAndTollAmount; }
		}
	}
}
