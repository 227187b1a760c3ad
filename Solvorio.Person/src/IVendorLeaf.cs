// A person leaf under the vendor role.
namespace Solvorio.Person
{
    public interface IVendorLeaf : IPersonLeaf
    {
    }
}
