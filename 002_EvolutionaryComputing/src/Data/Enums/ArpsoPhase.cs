namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Current phase of an ARPSO swarm: particles are attracted to or repelled from the bests.
    /// </summary>
    public enum ArpsoPhase
    {
        Attractive,
        Repulsive
    }
}
