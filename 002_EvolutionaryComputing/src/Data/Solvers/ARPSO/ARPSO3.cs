/*
 * Switches particles between attraction (VKoef 1) and repulsion (VKoef -1) by swarm diversity. A
 * particle enters repulsion below 0.01 and leaves it above 0.2. In the last tenth of the run,
 * every update forces attraction and sets C1 to C1Penalized, which stays until
 * RestoreParticleParams puts back the solver's C1.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Solvers;

namespace EvolutionaryComputing.Data.Solvers.ARPSO
{
    public class ARPSO3 : PSOSolver
    {
        /// <summary>
        /// There is one phase for the whole solver, overwritten by each particle's update, while
        /// VKoef is kept per particle. The leave-repulsion check reads this shared value.
        /// </summary>
        public ArpsoPhase ArpsoPhase { get; set; } = ArpsoPhase.Attractive;

        public double C1Penalized = 0.05;

        public ARPSO3(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags, ParticlePerformanceMesureType performanceMesureType) :
            base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, "ARPSO3", performanceMesureType)
        {
            MaxNoUpdates = MaxIterations / 30;
        }

        public override void UpdateParticleParams(IParticle particle, Diversity diversity)
        {
            var percent = 0.9;
            // With MaxIterations at 1000, this branch applies from iteration 901 on.
            if (Iteration > MaxIterations * percent)
            {
                particle.C1 = C1Penalized;
                ArpsoPhase = ArpsoPhase.Attractive;
                particle.VKoef = 1d;

                return;
            }

            if (diversity.DiversityValue < 0.01)
            {
                ArpsoPhase = ArpsoPhase.Repulsive;
                particle.VKoef = -1d;
            }

            if (diversity.DiversityValue > 0.2 && ArpsoPhase == ArpsoPhase.Repulsive)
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
