/*
 * Declares one parameterless Avtivate method that implementers must provide.
 */
namespace Solvorio.Common
{
    public interface IMgr
    {
        void Avtivate();
    }
}
