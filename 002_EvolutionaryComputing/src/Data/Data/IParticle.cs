/*
 * Declares the contract a swarm works through for each particle: position and value come from
 * IVectorXD, the properties hold per-particle state, and the four methods pass each iteration's
 * outcome to the particle's statistics.
 */
using System.Collections.Generic;
using EvolutionaryComputing.Data.Data.Stats;
using EvolutionaryComputing.Data.Enums;

namespace EvolutionaryComputing.Data.Data
{
    /// <summary>
    /// A swarm member: its position and value, personal best, speed, coefficients and the
    /// statistics that the update calls feed.
    /// </summary>
    public interface IParticle : IVectorXD
    {
        int ParticleIndex { get; set; }
        double VKoef { get; set; }
        double C1 { get; set; }
        double C2 { get; set; }
        double C3 { get; set; }
        double W { get; set; }
        bool Low { get; set; }
        int LowCount { get; set; }
        LowType LowType { get; set; }
        VectorXD PBest { get; set; }
        VectorXD Speed { get; set; }
        UnlimitedParticleStats UnlimitedParticleStats { get; set; }
        LimitedParticleStats LimitedParticleStats { get; set; }
        List<IParticle> Neighbors { get; set; }

        /// <summary>
        /// dst receives the update's results; LimitedParticleStats fills it with the previous
        /// value, the changes and the run length.
        /// </summary>
        void UpdateGBestValue(UpdateValueData dst, VectorXD gBest, Diversity diversity, int iteration, int maxIterations);
        void UpdatePBestValue(UpdateValueData dst, VectorXD gBest, Diversity diversity, int iteration, int maxIterations);
        void IncNoUpdatesCount(UpdateValueData dst, VectorXD PBest, VectorXD GBest, Diversity diversity, int iteration, int maxIterations);
        /// <summary>
        /// Ends the current run without a global best update, as both stats classes do.
        /// </summary>
        void FinishNoUpdates();
    }
}
