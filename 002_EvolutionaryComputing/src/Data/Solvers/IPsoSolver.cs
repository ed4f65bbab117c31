using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Solvers
{
    /// <summary>
    /// A PSO solver whose strategy moves one particle and returns 2 for a new global best, 1 for a
    /// new personal best and 0 for no improvement.
    /// </summary>
    public interface IPsoSolver
    {
        int PSOStrategy(IParticle xi);
    }
}
