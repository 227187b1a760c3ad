/*
 * Contract for a persistable tree node that holds an account, a center and a SubSb, both as
 * objects and as numeric IDs and codes, plus read-only descriptions.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;


namespace Solvorio.Treasury
{
	public interface ISbj : ITreeNode, IPersistable, IBizObject
	{
		bool IsForceDetail { get; set; }
		CAccount Account { get; set; }
		CCenter Center { get; set; }
		CSubSb SubSb { get; set; }

		string AccountDsc { get; }
		string SubSbDsc { get; }
		string NameWithAccount { get; }

		int AccountID { get; set; }
		int SubSbID { get; set; }
		long SubSbCode { get; set; }
		long AccountCode { get; set; }
	}
}
