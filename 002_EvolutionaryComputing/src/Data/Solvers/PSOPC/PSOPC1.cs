/*
 * Builds a PSO solver variant that puts a particle into the Low state with C1, C2 and C3 all set
 * to 0.5. The restore step switches that state off again.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.PSOPC;

public class PSOPC1 : PSOSolver
{
    public PSOPC1(int dimmensions,
        int maxFes,
        double boundingMin,
        double boundingMax,
        PSOFlag psoFlags,
        ParticlePerformanceMesureType performanceMesureType) : base(dimmensions, maxFes, boundingMin, boundingMax,
        psoFlags, "PSOPc1", performanceMesureType)
    {
        // The MaxNoUpdates limit scales with the run length: 500 iterations give 20.
        MaxNoUpdates = MaxIterations / 25;
    }


    public override void UpdateParticleParams(IParticle particle, Diversity diversity)
    {
        // Diversity goes unused here, so the values do not depend on how spread out the swarm is.
        particle.Low = true;
        particle.C1 = 0.5;
        particle.C2 = 0.5;
        particle.C3 = 0.5;
    }

    public override void RestoreParticleParams(IParticle particle)
    {
        particle.Low = false;
        // Reverts the particle to the solver-wide C1 and C2, and C3 goes back to 0.
        particle.C1 = C1;
        particle.C2 = C2;
        particle.C3 = 0;
    }
}
