// A person leaf under the customer role.
namespace Solvorio.Person
{
    public interface ICustomerLeaf : IPersonLeaf
    {
    }
}
