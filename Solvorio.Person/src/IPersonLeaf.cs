/*
 * Leaf of the person tree that links to its IPerson through BizRef and creates new CSubSb objects,
 * with or without a DBSession.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    public interface IPersonLeaf : IPersonNode, Solvorio.Tree.ITreeLeaf
    {
        IPerson BizRef { get; set; }
        CSubSb GetNewSubSb();
        CSubSb GetNewSubSb(DBSession dbs);
    }
}
