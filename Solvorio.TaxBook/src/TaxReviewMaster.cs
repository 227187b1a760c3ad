/*
 * Plain data holders for a tax review: master rows carry totals, tax and toll amounts and a detail
 * condition string, and detail rows carry the same amounts for each good.
 */
using Solvorio.Common;
using Solvorio.Person;
using Solvorio.Kernel;

namespace Solvorio.TaxBook
{
	public class TaxReviewMaster
	{
		public int RowNo { get; set; }
		public string Description { get; set; }
		public double Amount { get; set; }
		public double TaxAmount { get; set; }
		public double TollAmount { get; set; }
		public string DetailCnd { get; set; }
		/// <summary>
		/// Starts false and is set only by callers.
		/// </summary>
		public bool IsExportImport { get; set; } = false;
	}

	public class TaxReviewDetail
	{
		public string GoodCode { get; set; }
		public string GoodName { get; set; }
		public double Amount { get; set; }
		public double TaxAmount { get; set; }
		public double TollAmount { get; set; }
		public string TTMSClass { get; set; }
	}
}
