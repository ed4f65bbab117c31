/*
 * Fills the caller's existing vector array in place with values drawn uniformly between Min and
 * Max, using this generator's own random source, so nothing new is allocated per call.
 */
namespace EvolutionaryComputing.Data
{
    /// <summary>
    /// Writes uniform random positions inside the search box [Min, Max].
    /// </summary>
    public class VectorInstanceGenerator
    {
        private RandomDoubleGenerator _random = new RandomDoubleGenerator();

        public double Min { get; set; }
        public double Max { get; set; }

        public VectorInstanceGenerator(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public void WriteRandomInstance(IVectorXD dst)
        {
            var values = dst.Values;
            for (int i = 0; i < values.Length; i++)
            {
                // A draw u in [0, 1) maps to Min + u * (Max - Min), so Max itself is never
                // produced; e.g. bounds -100..100 with u = 0.25 give -50.
                values[i] = Min + _random.GenerateZeroToOne() * (Max - Min);
            }
        }
    }
}
