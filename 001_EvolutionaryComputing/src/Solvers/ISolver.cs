using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Solvers
{
    /// <summary>
    /// A solver identified by Id and Name that runs one function to a result.
    /// </summary>
    public interface ISolver
    {
        string Id { get; }
        string Name { get; }
        FunctionSolution Solve(ICecFunction function);
    }
}
