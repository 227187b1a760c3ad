// Missing marker interface written from its callers (CPersonLeaf): a person leaf under the customer role.
namespace Solvorio.Person
{
    public interface ICustomerLeaf : IPersonLeaf
    {
    }
}
