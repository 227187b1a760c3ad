/*
 * Totals one base item's amounts per wage document for a monthly report. AddItemValue accumulates
 * values under an int document ID, the lookups turn a string ID back into that int key with
 * CalrenorOther.Val, and Sum adds every document together. Sum and GetDisplayValue both format
 * their number through CEmployeeCycle.GetDisplayValue with the base item.
 */
using System;
using System.Collections;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{

	/// <summary>
	/// Summary description for CRptItemMonthly.
	/// </summary>
	public class CRptItemMonthly
	{
		public CRptItemMonthly(CBaseItem xBaseItem)
		{
			baseItem = xBaseItem;
			items = new Hashtable();
		}

		public CBaseItem BaseItem
		{
			get { return baseItem; }
			set { baseItem = value; }
		}
		public object Sum
		{
			get
			{
				double result = 0;

				if(items == null) return result;

				foreach( double val in items.Values)
					result += val;

				return CEmployeeCycle.GetDisplayValue(BaseItem, result);
			}
		}
		private CBaseItem baseItem;
		private Hashtable items;

		public double GetItem(String xWageDocID)
		{
			return Convert.ToDouble(items[CalrenorOther.Val(xWageDocID)]);
		}
		public object GetDisplayValue(String xWageDocID)
		{
			return CEmployeeCycle.GetDisplayValue(BaseItem, Convert.ToDouble(items[CalrenorOther.Val(xWageDocID)]));
		}


		public double this[int WageDocID] { get { return GetItem(WageDocID.ToString()); } }
		/// <summary>
		/// Repeated adds for the same document accumulate: adding 100 and then 50 for document 5
		/// stores 150.
		/// </summary>
		public void AddItemValue(int WageDocID, double value)
		{
			if(items == null) items = new Hashtable();

			if(!items.ContainsKey(WageDocID))
				items.Add(WageDocID, value);
			else
				items[WageDocID] = Convert.ToDouble(items[WageDocID]) + value;

		}

	}

}
