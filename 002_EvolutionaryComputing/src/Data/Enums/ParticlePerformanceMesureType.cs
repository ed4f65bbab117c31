namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Measure that decides whether a particle performs below the swarm.
    /// </summary>
    public enum ParticlePerformanceMesureType
    {
        BelowAvaragePbestValueUpdate
    }
}
