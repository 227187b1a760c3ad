/*
 * Names the kinds an expression element can take, from Variable to Error.
 */
namespace Solvorio.Kernel
{
    public enum PType
    {
        Variable,
        Value,
        UnaryOperator,
        Operator,
        Function,
        Result,
        Bracket,
        Comma,
        Error
    }
}
