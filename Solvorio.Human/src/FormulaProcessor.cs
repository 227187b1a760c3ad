/*
 * Declares formula token kinds, a function evaluator returning a Symbol, and a wage report row
 * indexed by variable name.
 */
using Solvorio.Common;

namespace Solvorio.Human
{
    public enum PType { Variable = 0, Value, UnaryOperator, Operator, Function, Result, Bracket, Comma, Error }

    public delegate Symbol EvaluateFunctionDelegate(string name, params object[] args);

    public interface IWageReportRow
    {
        object this[string varName] { get; }
    }
}
