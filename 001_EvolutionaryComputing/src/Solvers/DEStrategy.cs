/*
 * Names the two strategy choices, Rand1Bin and Best1Bin, for DE runs.
 */
namespace EvolutionaryComputing.Solvers
{
    public enum DEStrategy
    {
        Rand1Bin,
        Best1Bin
    }
}
