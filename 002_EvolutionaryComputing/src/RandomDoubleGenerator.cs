using System;

namespace EvolutionaryComputing
{
    public class RandomDoubleGenerator
    {
        private Random _random { get; set; }

        public RandomDoubleGenerator()
        {
            _random = RandomSeed.CreateRandom();
        }

        public double GenerateZeroToOne()
        {
            return _random.NextDouble();
        }

        /// <summary>
        /// Normal sample by the Box-Muller transform; 1 - NextDouble lies in (0, 1], so the
        /// logarithm is finite.
        /// </summary>
        public double GenerateGausian(double mean, double stdDev)
        {
            double u1 = 1.0 - _random.NextDouble();
            double u2 = 1.0 - _random.NextDouble();
            double standardNormal = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Sin(2.0 * Math.PI * u2);
            return mean + stdDev * standardNormal;
        }
    }
}
