/*
 * Couples a particle with a double Value; with no constructor, Particle starts null and Value 0.
 */
namespace EvolutionaryComputing.Data.Data
{
    public class ParticleWithValue
    {
        public IParticle Particle { get; set; }
        public double Value { get; set; }
    }
}
