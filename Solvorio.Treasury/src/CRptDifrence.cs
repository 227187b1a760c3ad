namespace Solvorio.Treasury
{
	/// <summary>
	/// Holds one row that pairs a book entry with a bank entry, used to report differences between
	/// them.
	/// </summary>
	public class CRptDifrence
	{
		/// <summary>
		/// بستانکار دفتر
		/// </summary>
		public double CreditBook { get => creditBook; set => creditBook = value; }
		/// <summary>
		/// تاريخ بانک
		/// </summary>
		public string DateBank { get => dateBank; set => dateBank = value; }
		/// <summary>
		/// شماره قيد بانک
		/// </summary>
		public int DocNoBank { get => docNoBank; set => docNoBank = value; }
		/// <summary>
		/// بدهکار بانک
		/// </summary>
		public double DebitBank { get => debitBank; set => debitBank = value; }
		/// <summary>
		/// بستانکار بانک
		/// </summary>
		public double CreditBank { get => creditBank; set => creditBank = value; }
		/// <summary>
		/// نام بانک
		/// </summary>
		public string BankName { get => bankName; set => bankName = value; }

		#region
		private string dateBook;
		/// <summary>
		/// The book document number is a string while the bank number is an int, so comparing them
		/// needs a conversion.
		/// </summary>
		private string docNoBook;
		/// <summary>
		/// Debit and credit are kept separately for each side, so a difference can show up in
		/// either column.
		/// </summary>
		private double debitBook;
		private double creditBook;
		private string dateBank;
		private int docNoBank;
		private double debitBank;
		private double creditBank;
		private string bankName;
		/// <summary>
		/// تاریخ دفتر
		/// </summary>
		public string DateBook { get => dateBook; set => dateBook = value; }
		/// <summary>
		/// شماره دفتر
		/// </summary>
		public string DocNoBook { get => docNoBook; set => docNoBook = value; }
		/// <summary>
		/// بدهکار دفتر
		/// </summary>
		public double DebitBook { get => debitBook; set => debitBook = value; }
		#endregion
	}
}
