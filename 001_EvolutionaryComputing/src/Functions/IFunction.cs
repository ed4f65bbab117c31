/*
 * Defines the contract for benchmark functions: scoring a vector with a scratch vector, mapping
 * values into the function's own bounds, and descriptive metadata.
 */
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.Functions
{
    public interface IFunction
    {
        string Name { get; }
        ProblemType ProblemType { get; set; }
        string LatexFormula { get; }
        double Evaluate(VectorXD input, VectorXD tempVector);
        string Source { get; }
        double MapToFunctionBounds(double value);
        double FuncMin { get; }
        double FuncMax { get; }
    }
    public enum ProblemType
    {
        Minimization,
        Maximization
    }
}
