/*
 * Direction of optimization; the solvers' IsBetter reads it to compare values.
 */
namespace SimilatedAnnealing.Functions;

public enum MinimizationMaximization
{
    Minimization,
    Maximization
}
