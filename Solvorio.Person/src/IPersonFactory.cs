/*
 * Binds the generic person factory to IPersonNode and IPersonLeaf, adding two read-only flags.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;

namespace Solvorio.Person
{
    public interface IPersonFactory : IPersonFactory<IPersonNode, IPersonLeaf>
    {
        bool AllowEditPrc { get; }
        bool UseUser { get; }
    }
}
