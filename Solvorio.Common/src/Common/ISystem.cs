/*
 * Exposes a read-only name and title for a system.
 */
namespace Solvorio.Common
{
    public interface ISystem
    {
        string Name { get; }
        string Title { get; }
    }
}
