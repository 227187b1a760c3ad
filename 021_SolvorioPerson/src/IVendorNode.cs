// Missing marker interface written from its callers (020 PersonRepository): a person tree node under the vendor role.
namespace Solvorio.Person
{
    public interface IVendorNode : IPersonNode
    {
    }
}
