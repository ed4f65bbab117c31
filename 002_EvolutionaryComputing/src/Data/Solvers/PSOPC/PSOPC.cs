/*
 * Builds a PSO solver variant whose particles, once flagged Low, run with C1, C2 and C3 all set to
 * 0.78. The restore step returns them to the solver's usual coefficients.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.PSOPC;

public class PSOPC : PSOSolver
{
    public PSOPC(int dimmensions,
        int maxFes,
        double boundingMin,
        double boundingMax,
        PSOFlag psoFlags,
        ParticlePerformanceMesureType performanceMesureType) : base(dimmensions, maxFes, boundingMin, boundingMax,
        psoFlags, "PSOPc", performanceMesureType)
    {
        // MaxNoUpdates is one 25th of MaxIterations, so 1000 iterations give 40.
        MaxNoUpdates = MaxIterations / 25;
    }


    public override void UpdateParticleParams(IParticle particle, Diversity diversity)
    {
        // The diversity argument is ignored, so every call applies the same fixed values.
        particle.Low = true;
        particle.C1 = 0.78;
        particle.C2 = 0.78;
        particle.C3 = 0.78;
    }

    public override void RestoreParticleParams(IParticle particle)
    {
        particle.Low = false;
        // Undoes UpdateParticleParams: the solver's own C1 and C2 come back, and C3 is zeroed.
        particle.C1 = C1;
        particle.C2 = C2;
        particle.C3 = 0;
    }
}
