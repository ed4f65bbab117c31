/*
 * Builds a PSO solver variant that gives a Low-flagged particle equal coefficients of 0.7 and
 * later restores the solver's defaults. The code is otherwise the same as the sibling PSOPC
 * variants.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.PSOPC;

public class PSOPC2 : PSOSolver
{
    public PSOPC2(int dimmensions,
        int maxFes,
        double boundingMin,
        double boundingMax,
        PSOFlag psoFlags,
        ParticlePerformanceMesureType performanceMesureType) : base(dimmensions, maxFes, boundingMin, boundingMax,
        psoFlags, "PSOPc2", performanceMesureType)
    {
        // The result is a 25th of MaxIterations, so 250 iterations give 10.
        MaxNoUpdates = MaxIterations / 25;
    }


    public override void UpdateParticleParams(IParticle particle, Diversity diversity)
    {
        // All three coefficients get the same constant, and the diversity argument is never read.
        particle.C1 = 0.7;
        particle.C2 = 0.7;
        particle.C3 = 0.7;
        particle.Low = true;
    }

    public override void RestoreParticleParams(IParticle particle)
    {
        particle.Low = false;
        // Clearing Low, restoring the solver's C1 and C2, and zeroing C3 reverses the update step.
        particle.C1 = C1;
        particle.C2 = C2;
        particle.C3 = 0;
    }
}
