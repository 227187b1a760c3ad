/*
 * Extends ISbjItemBase with its owning CRcvPay and an attached ISubjectDoc, reachable by object or
 * by SubjDocID, plus read-only description text.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;


namespace Solvorio.Treasury
{
	public interface ISbjItem : ISbjItemBase
	{
		CRcvPay RcvPay { get; set; }

		int SubjDocID { get; set; }
		ISubjectDoc SubjDoc { get; set; }
		string DocNoDetail { get; set; }
		string Dsc { get; }
		string SbjDsc { get; }
		bool SbjHasSubject { get; }
		string SbjSubjectClassName { get; }
	}
}
