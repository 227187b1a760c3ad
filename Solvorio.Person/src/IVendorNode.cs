// A person tree node under the vendor role.
namespace Solvorio.Person
{
    public interface IVendorNode : IPersonNode
    {
    }
}
