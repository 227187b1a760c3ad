/*
 * Carries one employee's amount and bank account data for a bank file report; FullName joins FName
 * and LName with a space.
 */
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
	public class CRptBankFile
	{
		public int EmployeeNo { get; set; }
		public string FName { get; set; }
		public string LName { get; set; }
		public string FullName { get { return FName + " " + LName; } }
		public double Amount { get; set; }
		public string AccountType { get; set; }
		public string AccountNo { get; set; }
		
	}
}
