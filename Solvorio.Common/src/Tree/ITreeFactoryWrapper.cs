// ITreeFactoryWrapper: a tree factory that decorates another one (the CTreeFactoryWrapper classes).
using Solvorio.Common;

namespace Solvorio.Tree
{
    public interface ITreeFactoryWrapper : ITreeFactory, IFactoryWrapper
    {
    }
}
