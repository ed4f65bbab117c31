/*
 * Holds one chart point as a coordinate array, created zero-filled at a given size or from one or
 * two values.
 */
namespace EvolutionaryComputing.Data
{
    public class ChartParticle
    {
        public double[] Values { get; set; }

        public ChartParticle(int size)
        {
            this.Values = new double[size];
        }

        public ChartParticle(double x)
        {
            this.Values = new double[] { x };
        }

        public ChartParticle(double x, double y)
        {
            this.Values = new double[] { x, y };
        }
    }
}
