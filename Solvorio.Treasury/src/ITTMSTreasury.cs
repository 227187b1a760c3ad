namespace Solvorio.Treasury
{
	/// <summary>
	/// A TTMS record raised from a receipt or payment subject (rent, contract, sale, purchase...):
	/// CTTMSTreasuryFactory.NewTTMS hands it out and the document posts it as one of its subjects.
	/// </summary>
	public interface ITTMSTreasury : ISubjectDoc
	{
	}
}
