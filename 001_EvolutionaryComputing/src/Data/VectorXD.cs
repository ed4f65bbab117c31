/*
 * Stores a fixed-length coordinate array together with a single score, with copy and difference
 * helpers.
 */
using System.Linq;

namespace EvolutionaryComputing.Data
{
    public class VectorXD
    {
        public double[] Values { get; set; }
        public double Value { get; set; }
        public VectorXD(int dimmensions)
        {
            Values = new double[dimmensions];
        }

        /// <summary>
        /// Copies dst.Values.Length coordinates and the score, so this vector must be at least as
        /// long as dst.
        /// </summary>
        public void WriteTo(VectorXD dst)
        {
            for (var i = 0; i < dst.Values.Length; i++)
            {
                dst.Values[i] = Values[i];
            }
            dst.Value = Value;
        }
        /// <summary>
        /// Writes a minus b per coordinate into dst; e.g. a=(3,5) and b=(1,2) give (2,3). The
        /// length of dst sets the loop.
        /// </summary>
        public static void Direction(VectorXD dst, VectorXD a, VectorXD b)
        {
            double[] rV = dst.Values, aV = a.Values, bV = b.Values;
            for (var i = 0; i < rV.Length; i++)
            {
                rV[i] = aV[i] - bV[i];
            }
        }

        public override string ToString()
        {
            return string.Join(", ", Values) + " -> " + Value;
        }
    }
}
