/*
 * A PSO variant whose update hook gives a particle the solver's C1 and C2, a C3 of -0.7 and sets
 * its Low flag. The restore hook clears the flag and puts C3 back to 0.
 */
namespace EvolutionaryComputing.Data.Solvers.PSOPC {
	public class PSOPC6 : EvolutionaryComputing.Solvers.PSOSolver {
		public PSOPC6(int dimmensions, int maxFes, double boundingMin, double boundingMax, EvolutionaryComputing.Data.Enums.PSOFlag psoFlags, EvolutionaryComputing.Data.Enums.ParticlePerformanceMesureType performanceMesureType) : base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, "PSOPc6", performanceMesureType) {
			// With MaxIterations of 1000, this allows 40.
			MaxNoUpdates = MaxIterations / 25;
		}

		public override void UpdateParticleParams(Data.IParticle particle, Data.Diversity diversity) {
			particle.C1 = C1;
			particle.C2 = C2;
			particle.C3 = -0.7;
			particle.Low = true;
		}

		public override void RestoreParticleParams(Data.IParticle particle) {
			particle.Low = false;
			particle.C1 = C1;
			particle.C2 = C2;
			particle.C3 = 0;
		}
	}
}
