using EvolutionaryComputing.Functions;

namespace EvolutionaryComputing.Solvers
{
    /// <summary>
    /// A solver identified by Name that runs one function to a result.
    /// </summary>
    public interface ISolver
    {
        string Name { get; }
        FunctionSolution Solve(IFunction function);
    }
}
