/*
 * Goods-tree leaf that links a tree entry to its good, with read-only product details.
 */
using Solvorio.Common;
using Solvorio.Tree;

namespace Solvorio.Good
{
    public interface IGoodLeaf : IGoodNode, ITreeLeaf
    {
        IGood BizRef { get; set; }
        string TechnicalCode { get; }
        string Brand { get; }
        string MadeIn { get; }
    }
}
