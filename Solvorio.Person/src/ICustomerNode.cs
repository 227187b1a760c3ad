// A person tree node under the customer role.
namespace Solvorio.Person
{
    public interface ICustomerNode : IPersonNode
    {
    }
}
