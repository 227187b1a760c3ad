using System;
using System.Collections;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
	/// <summary>
	/// Summary description for CRptWagePayStatusItem.
	/// </summary>
	public class CRptWagePayStatusItem
	{
		public int EmployeeNo { get; set; }
  		public String EmployeeName { get; set; }
  		public CSubSb SubSb { get; set; }
		public int SubSbID { get { return SubSb == null ? 0 : SubSb.ID; } }
		public Double OldValue { get; set; }

		/// <summary>
		/// Keyed by wage document ID as an int; stays null until the first AddItemValue call.
		/// </summary>
		private Hashtable items;

		public double GetItem(String xWageDocID)
		{
			// A missing key, or no items at all, reads as zero.
			object v = items == null ? null :
				items[CalrenorOther.Val(xWageDocID)];
			return v == null ? 0 : (double)v;
		}
		public double this[int xWageDocID] { get { return GetItem(xWageDocID.ToString()); } }

		public void AddItemValue(int xWageDocID, double value)
		{
			if(items == null) items = new Hashtable();
			// Hashtable.Add throws on a duplicate ID, so each wage document may be added only once
			// per employee.
			items.Add(xWageDocID, value);
		}

		public double RemainValue 
		{
			get
			{

				// Starts from OldValue and adds every wage document amount, e.g. 100 + 20 + (-30)
				// = 90.
				double r = OldValue;

				// If no item was ever added, items is still null and OldValue is returned.
				if(items != null)
					foreach(int key in items.Keys)
						r += (double)items[key];

				return r;
			}
		}
	}
}
