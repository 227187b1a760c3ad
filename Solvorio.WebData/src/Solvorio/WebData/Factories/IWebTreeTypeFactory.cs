/*
 * Contract for mapping a key string to the ITreeFactory serving that tree.
 */
using Solvorio.Tree;

namespace Solvorio.WebData.Factories
{
    public interface IWebTreeTypeFactory
    {
        ITreeFactory GetTreeType(string xTreePath);
    }
}
