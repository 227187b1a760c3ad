// Missing marker interface written from its callers (020 PersonRepository): a person tree node under the customer role.
namespace Solvorio.Person
{
    public interface ICustomerNode : IPersonNode
    {
    }
}
