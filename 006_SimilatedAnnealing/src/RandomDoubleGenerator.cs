/*
 * Random-number helpers for the real-valued generators: uniform doubles, cryptographic draws
 * rounded to decimal steps, and Gaussian samples.
 */
using System;
using System.Security.Cryptography;

namespace SimilatedAnnealing
{
    public class RandomDoubleGenerator
    {
        private Random _random { get; set; }

        public RandomDoubleGenerator()
        {
            _random = new Random();
        }
        public double Generate(double min, double max)
        {
            var range = max - min;
            var sample = _random.NextDouble();
            // NextDouble lies in [0, 1), so the result lies in [min, max).
            return (sample * range) + min;
        }

        /// <summary>
        /// Draws an integer below (max - min) * 10^decimalPlaces and scales it back down: min 0,
        /// max 1 and 2 places give 0.00 to 0.99 in steps of 0.01.
        /// </summary>
        public double GenerateCryptoSafe(double min, double max, double decimalPlaces)
        {
            double factor = Math.Pow(10, decimalPlaces);
            var val = (max - min) * factor;
            int random = RandomNumberGenerator.GetInt32((int)val);
            return (random / factor) + min;
        }

        public double GenerateGausian(double mean, double stdDev)
        {
            return this.GenerateMuller(mean, stdDev);
        }

        private double GenerateMuller(double mean, double stdDev)
        {
            // 1.0 - NextDouble lies in (0, 1], so Log(u1) never receives 0; the Box–Muller
            // transform then turns u1 and u2 into a standard normal sample.
            double u1 = 1.0 - _random.NextDouble();
            double u2 = 1.0 - _random.NextDouble();
            double randStdNormal = Math.Sqrt(-2.0 * Math.Log(u1)) *
                    Math.Sin(2.0 * Math.PI * u2);
            return mean + stdDev * randStdNormal;
        }
    }
}
