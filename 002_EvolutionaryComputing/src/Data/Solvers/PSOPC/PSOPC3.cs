/*
 * Builds a PSO solver variant whose Low particles use unit coefficients, C1 = C2 = C3 = 1. The
 * restore method puts back the solver's C1 and C2 and sets C3 to zero.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.PSOPC;

public class PSOPC3 : PSOSolver
{
    public PSOPC3(int dimmensions,
        int maxFes,
        double boundingMin,
        double boundingMax,
        PSOFlag psoFlags,
        ParticlePerformanceMesureType performanceMesureType) : base(dimmensions, maxFes, boundingMin, boundingMax,
        psoFlags, "PSOPc3", performanceMesureType)
    {
        // The limit is one 25th of MaxIterations, so 2000 iterations give 80.
        MaxNoUpdates = MaxIterations / 25;
    }


    public override void UpdateParticleParams(IParticle particle, Diversity diversity)
    {
        // Diversity has no effect here, and the values written are always the same.
        particle.Low = true;
        particle.C1 = 1;
        particle.C2 = 1;
        particle.C3 = 1;
    }

    public override void RestoreParticleParams(IParticle particle)
    {
        particle.Low = false;
        // Puts back the coefficients that UpdateParticleParams replaced, with C3 reset to 0.
        particle.C1 = C1;
        particle.C2 = C2;
        particle.C3 = 0;
    }
}
