/*
 * Business row linked to a tree node, carrying a long code and a name.
 */
using Solvorio.Common;

namespace Solvorio.Tree
{
    public interface IReviewRow : IBizObject
    {
        ITreeNode TreeNode { get; set; }
        long Code { get; set; }
        string Name { get; set; }
    }
}
