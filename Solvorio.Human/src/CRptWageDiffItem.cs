/*
 * Holds an employee's old and new values side by side in two parallel arrays whose length is fixed
 * at construction. AddValue ignores out-of-range indexes, and OldValue and NewValue return 0 for
 * them.
 */
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
	public class CRptWageDiffItem
	{

		private double [] oldValues, newValues;

		public CRptWageDiffItem(int xValCount)
		{
			oldValues = new double[xValCount];
			newValues = new double[xValCount];

		}
		public void AddValue(int index, double oldValue, double newValue)
		{
			if(index < 0 || index >= ValueCount) return;

			oldValues[index] = oldValue;
			newValues[index] = newValue;
		}
		public int ValueCount { get { return oldValues.Length; } }
        public double OldValue(int i) { return oldValues.ElementAtOrDefault(i); }
        public double NewValue(int i) { return newValues.ElementAtOrDefault(i); }
  		public String EmployeeName { get; set; }
		public int EmployeeNo { get; set; }
	}
}
