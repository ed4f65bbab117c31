namespace EvolutionaryComputing.Data.Enums
{
    /// <summary>
    /// Particle implementation a population creates: BigParticle keeps per-iteration statistics, SmallParticle does not.
    /// </summary>
    public enum ParticleType
    {
        Big,
        Small
    }
}
