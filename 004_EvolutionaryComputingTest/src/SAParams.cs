/*
 * Holds a Min/Max range, a ratio, the best result, an iteration count and a scale version.
 */
namespace EvolutionaryComputing.Test
{
    public class SAParams
    {
        public double Min { get; set; }
        public double Max { get; set; }
        public double Ratio { get; set; }

        public double BestResult { get; set; }
        public int Iterations { get; set; }
        public int ScaleVersion { get; set; }
        

        /// <summary>
        /// Copies all six properties into dst, overwriting whatever it held before.
        /// </summary>
        public void WriteTo(SAParams dst)
        {
            dst.Min = Min;
            dst.Max = Max;
            dst.Ratio = Ratio;
            dst.BestResult = BestResult;
            dst.Iterations = Iterations;
            dst.ScaleVersion = ScaleVersion;
        }
    }
}
