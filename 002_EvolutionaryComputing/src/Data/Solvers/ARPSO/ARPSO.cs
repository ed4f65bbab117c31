/*
 * Switches each particle between attraction (VKoef 1) and repulsion (VKoef -1) according to swarm
 * diversity. Below 0.025 the particle turns repulsive, and it turns attractive again only above
 * 0.25. In the last tenth of the run, every update forces attraction and sets C1 to 0.05.
 * RestoreParticleParams puts the particle back into attraction with the solver's C1.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.ARPSO
{
    public class ARPSO : PSOSolver
    {
        public ArpsoPhase ArpsoPhase { get; set; } = ArpsoPhase.Attractive;

        public ARPSO(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags, ParticlePerformanceMesureType performanceMesureType) :
            base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, "ARPSO", performanceMesureType)
        {
            // Ties MaxNoUpdates to the run length, e.g. 900 iterations give 30.
            MaxNoUpdates = MaxIterations / 30;
        }

        public override void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
            var percent = 0.9;
            if (Iteration > MaxIterations * percent)
            {
                particle.C1 = 0.05;
                ArpsoPhase = ArpsoPhase.Attractive;
                particle.VKoef = 1d;

                return;
            }

            // Diversity between 0.025 and 0.25 changes nothing, so the particle keeps its current
            // VKoef.
            if (diversity.DiversityValue < 0.025)
            {
                ArpsoPhase = ArpsoPhase.Repulsive;
                particle.VKoef = -1d;
            }

            if (diversity.DiversityValue > 0.25 && ArpsoPhase == ArpsoPhase.Repulsive)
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
        }
    }
}
