/*
 * Runs a solver on an iteration budget and returns the filled result.
 */
namespace SimilatedAnnealing.Solvers;
public interface ISolver<T>
{
    public FunctionSolution<T> Solve(FunctionSolution<T> solutionDst, int iterations);
}
