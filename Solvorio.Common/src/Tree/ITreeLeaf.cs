using Solvorio.Common;

namespace Solvorio.Tree
{
    /// <summary>
    /// The base interface for leaf objects that will be embedded in tree root and node objects.
    /// </summary>
    public interface ITreeLeaf : ITreeNode, IPersistable
    {
        bool IsIdle { get; set; }
    }

    /// <summary>
    /// Its constraints are tighter than ITreeFactory's: TNode and TLeaf must be IPersistable, and
    /// TBiz must be ITreeBiz.
    /// </summary>
    public interface ITreeLeaf<TNode, TLeaf, TBiz> : ITreeNode<TNode, TLeaf, TBiz>, ITreeLeaf
       where TNode : IPersistable
       where TLeaf : IPersistable
       where TBiz : ITreeBiz
    {
        /// <summary>
        /// The business object this leaf holds.
        /// </summary>
        TBiz BizRef { get; set; }
    }
}
