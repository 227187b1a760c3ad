namespace Solvorio.Treasury
{
	/// <summary>
	/// Settings of the treasury's searches.
	/// </summary>
	public static class TConfig
	{
		/// <summary>
		/// Which bonds (guarantee notes: cheque notes, promissory notes, bank guarantees) a search lists: those
		/// received or those given.
		/// </summary>
		public enum RcvPayDocDueableDocType
		{
			RcvBond,
			PayBond,
		}
	}
}
