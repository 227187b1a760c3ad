/*
 * Describes a tree node account with titles and a balance. Its remaining amount takes an optional
 * condition, and read-only log fields describe a document and system.
 */
using Solvorio.Common;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public interface IGenericAccount : ITreeNode, IPersistable, IBizObject
    {
		string Title { get;}
		string FullName { get; }
		string AccountCodeName { get; }
        double Balance { get; }
        string BriefDsc { get; set; }
		double GetRemain(string cnd = null);
		string LogDescription { get; }
		string LogDocDate { get; }
		long LogDocNo { get; }
		string LogDocTitle { get; }
		string LogSystem { get; }
	}
}
