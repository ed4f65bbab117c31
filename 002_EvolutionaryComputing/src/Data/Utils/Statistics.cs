using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Results.Data;

namespace EvolutionaryComputing.Data.Utils
{
    public static class Statistics
    {
        /// <summary>
        /// Length of the diagonal of the search cube, e.g. bounds -100..100 in 10 dimensions give
        /// 200 * sqrt(10).
        /// </summary>
        public static double GetDiagonalSize(double boundingMin, double boundingMax, int dimmensions)
        {
            return (boundingMax - boundingMin) * Math.Sqrt(dimmensions);
        }

        public static double GetMax(double[] values)
        {
            return values.Length == 0 ? 0 : values.Max();
        }

        public static double GetMean(double[] values)
        {
            return values.Length == 0 ? 0 : values.Average();
        }

        /// <summary>
        /// Standard deviation of one function's average minimum across several results.
        /// </summary>
        public static double GetStdVariance(IEnumerable<SolverResult> solverResults, int functionIndex, double avarage)
        {
            return GetStdVariance(solverResults.Select(x => x.AvarageMinimums[functionIndex]), avarage);
        }

        public static double GetStdVariance(IEnumerable<double> values, double avarage)
        {
            var count = values.Count();
            if (count == 0)
            {
                return 0;
            }
            return Math.Sqrt(values.Sum(x => (x - avarage) * (x - avarage)) / count);
        }

        /// <summary>
        /// Writes the centre of the particles into dst.Center and their mean distance from it,
        /// divided by the diagonal of the search space, into dst.DiversityValue.
        /// </summary>
        public static void GetDiversity(IParticle[] particles, Diversity dst, double diagonalSize)
        {
            var center = dst.Center.Values;
            Array.Clear(center, 0, center.Length);
            foreach (var particle in particles)
            {
                var values = particle.Values;
                for (int d = 0; d < center.Length; d++)
                {
                    center[d] += values[d];
                }
            }
            for (int d = 0; d < center.Length; d++)
            {
                center[d] /= particles.Length;
            }

            double sum = 0;
            foreach (var particle in particles)
            {
                sum += VectorXD.Distance(particle, center);
            }
            dst.DiversityValue = sum / (particles.Length * diagonalSize);
        }
    }
}
