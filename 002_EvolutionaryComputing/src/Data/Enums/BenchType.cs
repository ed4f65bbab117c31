namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Where a set of results comes from: a benchmark run or a custom export from files.
    /// </summary>
    public enum BenchType
    {
        Benchmark,
        Custom
    }
}
