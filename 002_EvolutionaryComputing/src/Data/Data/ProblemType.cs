/*
 * Tells whether a solver seeks the lowest or the highest value.
 */
namespace EvolutionaryComputing.Data.Data
{
    public enum ProblemType
    {
        Minimization,
        Maximization
    }
}
