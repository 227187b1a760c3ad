// The generic person tree factory that IPersonFactory fixes to IPersonNode and IPersonLeaf.
using Solvorio.Tree;
using Solvorio.Kernel;

namespace Solvorio.Person
{
    /// <summary>
    /// A tree factory whose business objects are persons.
    /// </summary>
    public interface IPersonFactory<TNode, TLeaf> : ITreeFactory<TNode, TLeaf, IPerson>
        where TNode : IPersonNode
        where TLeaf : IPersonLeaf
    {
    }
}
