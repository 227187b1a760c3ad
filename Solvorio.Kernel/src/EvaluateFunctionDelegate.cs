/*
 * Declares the callback shape for evaluating a named function over any number of arguments into a
 * Symbol.
 */
namespace Solvorio.Kernel
{
    public delegate Symbol EvaluateFunctionDelegate(string name, params object[] args);
}
