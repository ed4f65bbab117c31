/*
 * Specializes the RPSO base solver by overriding its two particle-parameter hooks. The update hook
 * lowers one particle's C1 coefficient to the fixed value 1, and the restore hook sets it back to
 * this solver's own C1.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;
using EvolutionaryComputing.Data.Enums;
using EvolutionaryComputing.Data.Solvers.RPSO;
using EvolutionaryComputing.Data.Utils;

namespace EvolutionaryComputing.Data.Solvers.UPSO
{
    public class UPSO1 : RPSOBase
    {
        public UPSO1(int dimmensions, int maxFes, double boundingMin, double boundingMax, PSOFlag psoFlags,
            ParticlePerformanceMesureType performanceMesureType)
            : base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, nameof(UPSO1), performanceMesureType)
        {
        }

        public override void UpdateParticleParams(IParticle particle,
            Diversity diversity)
        {
            // The diversity argument is ignored; C1 is the only field changed.
            particle.C1 = 1;
        }

        public override void RestoreParticleParams(IParticle particle)
        {
            particle.C1 = C1;
        }
    }
}
