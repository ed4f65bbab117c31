/*
 * Builds a PSO solver variant whose Low state keeps the solver's C1 and C2 and only sets C3 to -1.
 * Restoring clears the flag and sets C3 back to zero.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.PSOPC;

public class PSOPC5 : PSOSolver
{
    public PSOPC5(int dimmensions,
        int maxFes,
        double boundingMin,
        double boundingMax,
        PSOFlag psoFlags,
        ParticlePerformanceMesureType performanceMesureType) : base(dimmensions, maxFes, boundingMin, boundingMax,
        psoFlags, "PSOPc5", performanceMesureType)
    {
        // The threshold is MaxIterations divided by 25, so 750 iterations give 30.
        MaxNoUpdates = MaxIterations / 25;
    }


    public override void UpdateParticleParams(IParticle particle, Diversity diversity)
    {
        particle.Low = true;
        // C1 and C2 keep the solver's values. Only C3 changes, to -1, and diversity is ignored.
        particle.C1 = C1;
        particle.C2 = C2;
        particle.C3 = -1;
    }

    public override void RestoreParticleParams(IParticle particle)
    {
        particle.Low = false;
        // These lines differ from the update step only in the Low flag and in C3, which goes from
        // -1 to 0.
        particle.C1 = C1;
        particle.C2 = C2;
        particle.C3 = 0;
    }
}
