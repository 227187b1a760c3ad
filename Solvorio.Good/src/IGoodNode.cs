/*
 * Tree node of the goods tree that carries a settable good type.
 */
using Solvorio.Tree;

namespace Solvorio.Good
{
    public interface IGoodNode : ITreeNode
    {
        EGoodType GoodType { get; set; }
    }
}
