/*
 * Shared contract for a persistable item that carries an Amount with a base-currency view,
 * comments, a read-only Account, and settable project, SubSb, center and place.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;


namespace Solvorio.Treasury
{
	public interface ISbjItemBase : IPersistable, IBizObject, IBankTransaction, ICurrencyable
	{
		int ItemNo { get; set; }
		ISbj Sbj { get; set; }
		double Amount { get; set; }
		double AmountAsBaseCurrency { get; }
		string Comments { get; set; }
		CAccount Account { get; }
		CProject Project { get; set; }
		CSubSb SubSb { get; set; }
		CCenter Center { get; set; }
		CPlace Place { get; set; }
	}
}
