/*
 * Describes a titled parameter set with a UI object, loading and saving through int-returning
 * methods.
 */
namespace Solvorio.Kernel
{
    public interface IParamSet
    {
        string Title { get; set; }
        object UI { get; }
        int LoadParam();
        int SaveParams();
    }
}
