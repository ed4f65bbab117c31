namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Function set a benchmark runs on: the EVO functions or the CEC 2017 functions.
    /// </summary>
    public enum BenchSetType
    {
        EVO,
        CEC
    }
}
