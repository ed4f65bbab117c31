/*
 * A PSO solver that runs with fixed C1, C2 and W given at construction. The update hook writes
 * these into a particle, and the restore hook writes back the base solver's own C1, C2 and W. The
 * three values also make up the solver's name, so c1=2, c2=2, w=1 gives PSO(2;2;1).
 */
namespace EvolutionaryComputing.Data.Solvers.ParamsPSO {
	class C1C2PSO : EvolutionaryComputing.Solvers.PSOSolver {
		private double CustomC1;
		private double CustomC2;
		private double CustomW;
		public C1C2PSO(int dimmensions, int maxFes, double boundingMin, double boundingMax, EvolutionaryComputing.Data.Enums.PSOFlag psoFlags, double c1, double c2, double w, EvolutionaryComputing.Data.Enums.ParticlePerformanceMesureType performanceMesureType) : base(dimmensions, maxFes, boundingMin, boundingMax, psoFlags, $"PSO({c1};{c2};{w})", performanceMesureType) {
			CustomC1 = c1;
			CustomC2 = c2;
			CustomW = w;
		}

		public override void UpdateParticleParams(Data.IParticle particle, Data.Diversity diversity) {
			particle.C1 = CustomC1;
			particle.C2 = CustomC2;
			particle.W = CustomW;
		}

		public override void RestoreParticleParams(Data.IParticle particle) {
			particle.C1 = C1;
			particle.C2 = C2;
			particle.W = W;
		}
	}
}
