namespace EvolutionaryComputing.Data.Data.Populations
{
    /// <summary>
    /// A swarm with its best instance and the per-iteration records that PopulationStats takes.
    /// </summary>
    public interface IPSOPopulation
    {
        IParticle[] Items { get; set; }
        VectorXD BestInstance { get; set; }
        double[] ConvergationValues { get; set; }
        double[] DiversityValues { get; set; }
        double[] LowCount { get; set; }
        double MaxDiversity { get; set; }
        double MinDiversity { get; set; }
        int MaxDiversityFrom { get; set; }

        /// <summary>
        /// Moves every particle by the strategy and records the iteration; returns the number of
        /// evaluations.
        /// </summary>
        int SetNextPopulation(Func<IParticle, int> strategy, bool regenerateNeighbors);
    }
}
