using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;

namespace Solvorio.Good
{
    public interface IGoodFactory<TNode, TLeaf>
        : ITreeFactory<TNode, TLeaf, IGood>
        where TNode : ITreeNode
        where TLeaf : ITreeNode
    {
        /// <summary>
        /// Looks up a good by an external ID, separate from the tree's own keys.
        /// </summary>
        IGood GetXGood(int xID);
        /// <summary>
        /// Same lookup, run inside the caller's DBSession.
        /// </summary>
        IGood GetXGood(DBSession dbs, int xID);
        ITreeNode GetXNode(int xID);
        ITreeNode GetXNode(DBSession dbs, int xID);
    }
}

namespace Solvorio.Good
{
    /// <summary>
    /// Fixes the generic factory to IGoodNode groups and IGoodLeaf goods.
    /// </summary>
    public interface IGoodFactory : IGoodFactory<IGoodNode, IGoodLeaf>
    {
    }
}
