/*
 * Scores a candidate vector for minimization as a cosine variant of the Schaffer pair chain plus
 * the Rastrigin sum. Evaluate computes both inline on the input as given, without consulting
 * DoScaling or tempVectorForScaling. EvaluateSchaffer is a separate one-pair helper that uses the
 * sine form rather than the cosine term summed here. The bounds come from ProgramConfiguration.
 */
using EvolutionaryComputing.Data;
using System;
using EvolutionaryComputing.Utils;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SchafferRastriFunc : IFunction
    {
        /// <summary>
        /// GetScalingKoef of the bounds when DoScaling is on, otherwise 1. Only MapToFunctionBounds
        /// reads it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferRastri";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public SchafferRastriFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            double schaffer = 0;

            // Compute term1 sum
            for (int i = 0; i < input.Values.Length - 1; i++)
            {
                double xi = input.Values[i];
                double xi1 = input.Values[i + 1];
                double sqSum = xi * xi + xi1 * xi1;
                // The pair term uses cos with factor 20 and +1 inside. At (0, 0) sqSum is 0, so
                // the term is 0 whatever the cosine is.
                double cosValue = Math.Cos(20 * Math.Pow(sqSum, 0.1) + 1);
                schaffer += Math.Pow(sqSum, 0.25) * (cosValue * cosValue);
            };

            // Each component adds x² - 10cos(2πx) + 10. For example, x = 1 gives 1 - 10 + 10 = 1,
            // x = 0 gives 0, and an empty vector sums to 0.
            double rastri = input.Values.Sum((x) => x * x - 10 * Math.Cos(2 * Math.PI * x) + 10);

            // At the all-zero vector both parts are 0, so the score is 0.
            return schaffer + rastri;
        }

        public double EvaluateSchaffer(double a, double b)
        {
            double schaffer = 0;

            // Compute term1 sum
            double xi = a ;
            double xi1 = b ;
            double sqSum = xi * xi + xi1 * xi1;
            double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1) + 1);
            schaffer += Math.Pow(sqSum, 0.25) * (sinValue * sinValue);

            return schaffer;

        }
    }
}
