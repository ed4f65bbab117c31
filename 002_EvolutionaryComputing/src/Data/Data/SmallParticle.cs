/*
 * Holds a lighter particle that mirrors BigParticle's state: it is a position vector with PBest,
 * Speed, coefficients, counters and neighbors. It reports only to LimitedParticleStats. Each
 * update method forwards to that one collector, passing along the caller's UpdateValueData.
 */
using System.Collections.Generic;
using EvolutionaryComputing.Data.Data.Stats;
using EvolutionaryComputing.Data.Enums;

namespace EvolutionaryComputing.Data.Data
{
	public class SmallParticle : VectorXD, IParticle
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
		/// UnlimitedParticleStats is never assigned and stays null, and no method in this class
		/// reads it. C3 starts at 0 and VKoef at 1.
		/// </summary>
		public SmallParticle(int dimmensions, int maxFes, int maxIterations, double c1, double c2, double w, int particleIndex) : base(dimmensions)
		{
			LowType = LowType.None;
			VKoef = 1;
			C1 = c1;
			C2 = c2;
			C3 = 0;
			RestartsCount = 0;
			LowCount = 0;
			W = w;
			PBest = new VectorXD(dimmensions);
			Speed = new VectorXD(dimmensions);
			LimitedParticleStats = new LimitedParticleStats(maxFes, maxIterations);
			Neighbors = new List<IParticle>();
			ParticleIndex = particleIndex;
		}

		public void UpdateGBestValue(UpdateValueData dst, VectorXD gBest, Diversity diversity, int iteration, int maxIterations)
		{
			LimitedParticleStats.UpdateGBestValue(dst, PBest, gBest, this, diversity, iteration, maxIterations);
		}
		/// <summary>
		/// The stats receive PBest before WriteTo is called on it, so they see the earlier personal
		/// best.
		/// </summary>
		public void UpdatePBestValue(UpdateValueData dst, VectorXD gBest, Diversity diversity, int iteration, int maxIterations)
		{
			LimitedParticleStats.UpdatePBestValue(dst, PBest, gBest, this, diversity, iteration, maxIterations);
			this.WriteTo(this.PBest);
		}
		/// <summary>
		/// The PBest and GBest parameters hide the property, so the caller's vectors are what reach
		/// the stats.
		/// </summary>
		public void IncNoUpdatesCount(UpdateValueData dst, VectorXD PBest, VectorXD GBest, Diversity diversity, int iteration, int maxIterations)
		{
			LimitedParticleStats.IncNoUpdatesCount(dst, PBest, GBest, this, diversity, iteration, maxIterations);
		}
		public void FinishNoUpdates()
		{
			LimitedParticleStats.FinishNoUpdates();
		}
	}
}
