/*
 * A plain data holder for one summary report row: a title and a numeric value, tagged with a
 * numeric group key and that group's display text.
 */
using System;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
	/// <summary>
	/// Summary description for CRptBriefItem.
	/// </summary>
	public class CRptBriefItem
	{		
		private string title;
		private double _value;
		private long groupByValue;
		private string groupByText;
	
		public String GroupByText
		{
			get { return groupByText; }
			set { groupByText = value; }
		}
		public long GroupByValue
		{
			get { return groupByValue; }
			set { groupByValue = value; }
		}
		public double Value
		{
			get { return _value; }
			set { _value = value; }
		}
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

	}

}
