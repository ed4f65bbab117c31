namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// What a run is for; it names a level of the comparison folders.
    /// </summary>
    public enum ExecutionType
    {
        Bench
    }
}
