namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Kind of graph drawn from iteration statistics.
    /// </summary>
    public enum GraphType
    {
        Convergation,
        Diversity,
        LowCount,
        LowCount2,
        LowCount_2,
        CDL,
        ParticleStats,
        Best,
        Last,
        Average,
        Median,
        Worst
    }
}
