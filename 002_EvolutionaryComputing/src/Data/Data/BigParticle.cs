/*
 * Holds one particle of a swarm-style optimizer, which is itself a position vector (it inherits
 * VectorXD). Alongside the position it keeps a PBest vector, a Speed vector, its coefficients,
 * restart and low counters, and a neighbor list. It feeds two stat collectors,
 * UnlimitedParticleStats and LimitedParticleStats. Each update method passes the event to both
 * collectors. Only the LimitedParticleStats calls receive the caller's UpdateValueData.
 */
using System.Collections.Generic;
using EvolutionaryComputing.Data.Data.Stats;
using EvolutionaryComputing.Data.Enums;

namespace EvolutionaryComputing.Data.Data
{
	public class BigParticle : VectorXD, IParticle
	{
		public int ParticleIndex { get; set; }
		public double VKoef { get; set; }
		public double C1 { get; set; }
		public double C2 { get; set; }
		public double C3 { get; set; }
		public double W { get; set; }
		public bool Low { get; set; }
		public int RestartsCount { get; set; }
		public int LowCount { get; set; }
		public LowType LowType { get; set; }
		public VectorXD PBest { get; set; }
		public VectorXD Speed { get; set; }
		public UnlimitedParticleStats UnlimitedParticleStats { get; set; }
		public LimitedParticleStats LimitedParticleStats { get; set; }
		public List<IParticle> Neighbors { get; set; }

		public int Cp { get; set; } = 0;
		public int CpIndex { get; set; } = 0;

		/// <summary>
		/// C1, C2 and W come from the caller, while C3 starts at 0 and VKoef at 1. PBest and Speed
		/// are new vectors of the same dimension, and the limited stats are sized by maxFes and
		/// maxIterations.
		/// </summary>
		public BigParticle(int dimmensions, int maxFes, int maxIterations, double c1, double c2, double w, int particleIndex) : base(dimmensions)
		{
			LowType = LowType.None;
			VKoef = 1;
			C1 = c1;
			C2 = c2;
			C3 = 0;
			RestartsCount = 0;
			W = w;
			LowCount = 0;
			PBest = new VectorXD(dimmensions);
			Speed = new VectorXD(dimmensions);
			UnlimitedParticleStats = new UnlimitedParticleStats(maxIterations);
			LimitedParticleStats = new LimitedParticleStats(maxFes, maxIterations);
			Neighbors = new List<IParticle>();
			ParticleIndex = particleIndex;
		}

		/// <summary>
		/// Limited stats are notified before unlimited ones here, the reverse of the order in
		/// UpdatePBestValue.
		/// </summary>
		public void UpdateGBestValue(UpdateValueData dst, VectorXD gBest, Diversity diversity, int iteration, int maxIterations)
		{
			LimitedParticleStats.UpdateGBestValue(dst, PBest, gBest, this, diversity, iteration, maxIterations);
			UnlimitedParticleStats.UpdateGBestValue(PBest, gBest, this, diversity, iteration, maxIterations);
		}
		/// <summary>
		/// Both collectors are handed PBest before WriteTo is called on it, so they see the
		/// personal best as it stood before this update.
		/// </summary>
		public void UpdatePBestValue(UpdateValueData dst, VectorXD gBest, Diversity diversity, int iteration, int maxIterations)
		{
			UnlimitedParticleStats.UpdatePBestValue(this.PBest, gBest, this, diversity, iteration, maxIterations);
			LimitedParticleStats.UpdatePBestValue(dst, PBest, gBest, this, diversity, iteration, maxIterations);
			this.WriteTo(this.PBest);
		}
		/// <summary>
		/// The PBest and GBest parameters hide the PBest property, so the stats receive the
		/// caller's vectors and not necessarily this particle's own PBest.
		/// </summary>
		public void IncNoUpdatesCount(UpdateValueData dst, VectorXD PBest, VectorXD GBest, Diversity diversity, int iteration, int maxIterations)
		{
			UnlimitedParticleStats.IncNoUpdatesCount(PBest, GBest, this, diversity, iteration, maxIterations);
			LimitedParticleStats.IncNoUpdatesCount(dst, PBest, GBest, this, diversity, iteration, maxIterations);
		}
		public void FinishNoUpdates()
		{
			LimitedParticleStats.FinishNoUpdates();
			UnlimitedParticleStats.FinishNoUpdates();
		}
	}
}
