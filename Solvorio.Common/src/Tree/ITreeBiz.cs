using Solvorio.Common;

namespace Solvorio.Tree
{
    /// <summary>
    /// Interface for biz objects that will be embedded as tree child nodes.
    /// </summary>
    public interface ITreeBiz : IPersistable
    {
        /// <summary>
        /// Links the business object to its leaf in the tree.
        /// </summary>
        ITreeLeaf Leaf { get; set; }
        string Name { get; }
    }
}
