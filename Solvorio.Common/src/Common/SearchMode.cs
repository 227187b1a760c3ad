/*
 * Bit values: one bit each for Contain, Exact, Statement, And and Or, plus named combinations; for
 * example, ContainOr is 1 | 16 = 17.
 */
namespace Solvorio.Common
{
    public enum SearchMode
    {
        Contain = 0b_000_001,
        Exact = 0b_000_010,
        Statement = 0b_000_100,
        And = 0b_001_000,
        Or = 0b_010_000,
        ContainStatement = Contain | Statement,
        ExactStatement = Exact | Statement,
        ContainAnd = Contain | And,
        ExactAnd = Exact | And,
        ContainOr = Contain | Or,
        ExactOr = Exact | Or,
    }
}
