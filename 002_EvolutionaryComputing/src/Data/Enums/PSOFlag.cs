namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Solver options, combined with bitwise operators. The type has no [Flags] attribute, so a
    /// combination prints as its number.
    /// </summary>
    public enum PSOFlag
    {
        None = 0,
        UseInertiaWeight = 1,
        PreserveBest = 2,
        GlobalBestUpdatesLowBest = 4,
        PBest = 8,
        UseDecreasingW = 16,
        V2Variant = 32,
        VarAdaptiveReset = 64
    }
}
