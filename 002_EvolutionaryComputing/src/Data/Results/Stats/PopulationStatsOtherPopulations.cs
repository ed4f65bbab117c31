/*
 * Turns a finished swarm of one of three population kinds into a PopulationStats snapshot. Each
 * overload builds one ParticleStats per particle in item order, then takes the best value, the
 * convergence and diversity series, the diversity extremes and the low counts from the population,
 * and stores the iterations argument as given.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Data.Populations;

namespace EvolutionaryComputing.Data.Results.Stats
{
    // Snapshots of the RPSO and EPSO populations, which no part of the project holds. This file
    // stays out of the build (see the README).
    public partial class PopulationStats
    {
        public static PopulationStats Create(RPSOPopulation population, int iterations)
        {
            // Items is an array here, read by Length; the RPSOPopulation2 overload reads Count
            // instead.
            IParticle[] particles = population.Items;
            var pStats = new ParticleStats[particles.Length];
            for (int i = 0; i < particles.Length; i++)
            {
                pStats[i] = Stats.ParticleStats.Create(particles[i]);
            }

            // LowCount2 becomes a zero-filled array as long as LowCount, so LowCount must be set
            // before this call or the length access throws; for example a LowCount of 5 entries
            // gives five zeros.
            return new PopulationStats()
            {
                ParticleStats = pStats,
                MinValue = population.BestInstance.Value,
                ConvergationValues = population.ConvergationValues,
                DiversityValues = population.DiversityValues,
                MinDiversity = population.MinDiversity,
                MaxDiversityFrom = population.MaxDiversityFrom,
                MaxDiversity = population.MaxDiversity,
                Iterations = iterations,
                LowCount = population.LowCount,
                LowCount2 = new double[population.LowCount.Length]
            };
        }

        /// <summary>
        /// Items here has Count and an indexer, so the particles are read one by one by index.
        /// </summary>
        public static PopulationStats Create(RPSOPopulation2 population, int iterations)
        {
            var particles = population.Items;
            var pStats = new ParticleStats[particles.Count];
            for (int i = 0; i < particles.Count; i++)
            {
                pStats[i] = Stats.ParticleStats.Create(particles[i]);
            }

            // Unlike the other two overloads, LowCount2 is taken from the population itself.
            return new PopulationStats()
            {
                ParticleStats = pStats,
                MinValue = population.BestInstance.Value,
                ConvergationValues = population.ConvergationValues,
                DiversityValues = population.DiversityValues,
                MinDiversity = population.MinDiversity,
                MaxDiversityFrom = population.MaxDiversityFrom,
                MaxDiversity = population.MaxDiversity,
                Iterations = iterations,
                LowCount = population.LowCount,
                LowCount2 = population.LowCount2
            };
        }

        public static PopulationStats Create(EPSOPopulation population, int iterations)
        {
            IParticle[] particles = population.Items;
            var pStats = new ParticleStats[particles.Length];
            for (int i = 0; i < particles.Length; i++)
            {
                pStats[i] = Stats.ParticleStats.Create(particles[i]);
            }

            // As in the RPSOPopulation overload, LowCount2 is zero-filled to the length of
            // LowCount.
            return new PopulationStats()
            {
                ParticleStats = pStats,
                MinValue = population.BestInstance.Value,
                ConvergationValues = population.ConvergationValues,
                DiversityValues = population.DiversityValues,
                MinDiversity = population.MinDiversity,
                MaxDiversityFrom = population.MaxDiversityFrom,
                MaxDiversity = population.MaxDiversity,
                Iterations = iterations,
                LowCount = population.LowCount,
                LowCount2 = new double[population.LowCount.Length]
            };
        }
    }
}
