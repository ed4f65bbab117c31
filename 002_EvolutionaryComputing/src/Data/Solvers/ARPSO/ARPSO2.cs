/*
 * Switches each particle between attraction (VKoef 1) and repulsion (VKoef -1) by swarm diversity,
 * using the particle's LowCount to cap how long repulsion lasts. In the last tenth of the run, it
 * forces attraction and sets C1 to C1Penalized. RestoreParticleParams returns the particle to
 * attraction with the solver's C1 and a zero count.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.ARPSO
{
    public class ARPSO2 : PSOSolver
    {
        public ArpsoPhase ArpsoPhase { get; set; } = ArpsoPhase.Attractive;

        public double C1Penalized = 0.05;

        public ARPSO2(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags, ParticlePerformanceMesureType performanceMesureType) :
            base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, "ARPSO2", performanceMesureType)
        {
            MaxNoUpdates = MaxIterations / 30;
        }

        public override void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
            // Counted on every call, even in the late phase, and cleared by RestoreParticleParams
            // and when the particle enters repulsion.
            particle.LowCount++;

            var percent = 0.9;
            if (Iteration > MaxIterations * percent)
            {
                particle.C1 = C1Penalized;
                ArpsoPhase = ArpsoPhase.Attractive;
                particle.VKoef = 1d;

                return;
            }

            if (diversity.DiversityValue < 0.025)
            {
                // The count resets only on the switch from attraction, so afterwards it counts
                // calls spent in repulsion.
                if (particle.VKoef > 0) particle.LowCount = 0;
                ArpsoPhase = ArpsoPhase.Repulsive;
                particle.VKoef = -1d;
            }

            // Suppose diversity stays below 0.025. The particle then returns to attraction on the
            // 51st call after entering repulsion. On the next call it turns repulsive again with a
            // fresh count.
            if ((diversity.DiversityValue > 0.25 || particle.LowCount > 50) && ArpsoPhase == ArpsoPhase.Repulsive)
            {
                ArpsoPhase = ArpsoPhase.Attractive;
                particle.VKoef = 1d;
            }
            
        }

        public override void RestoreParticleParams(IParticle particle)
        {
            ArpsoPhase = ArpsoPhase.Attractive;
            particle.VKoef = 1d;
            particle.C1 = C1;
            particle.LowCount = 0;
        }
    }
}
