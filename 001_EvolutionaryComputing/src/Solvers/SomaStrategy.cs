/*
 * Names the two strategy choices, AllToOne and AllToAll, for Soma runs.
 */
namespace EvolutionaryComputing.Solvers
{
    public enum SomaStrategy
    {
        AllToOne,
        AllToAll
    }
}
