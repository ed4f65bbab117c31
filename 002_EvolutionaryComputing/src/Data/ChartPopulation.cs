/*
 * Wraps an array of chart points; OrderBy replaces it with a new array sorted ascending by one
 * coordinate, and equal points keep their order.
 */
namespace EvolutionaryComputing.Data
{
    public class ChartPopulation
    {
        public ChartParticle[] Particles { get; set; }

        public ChartPopulation(ChartParticle[] particles)
        {
            this.Particles = particles;
        }

        public void OrderBy(int valueIndex)
        {
            this.Particles = this.Particles.OrderBy(x => x.Values[valueIndex]).ToArray();
        }
    }
}
