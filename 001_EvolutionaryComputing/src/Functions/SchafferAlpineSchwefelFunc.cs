/*
 * Scores a candidate vector for minimization as a Schaffer-style pair chain, plus half an Alpine
 * sum, plus the largest distance of any component from 20. Evaluate builds the chain inline and
 * adds the results of EvaluateAlpine and EvaluateSchweff221. EvaluateSchaffer applies the same
 * pair formula to a single pair. The bounds come from ProgramConfiguration, and Evaluate scores
 * the input as given, without consulting DoScaling or tempVectorForScaling.
 */
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SchafferAlpineSchwefelFunc : IFunction
    {
        /// <summary>
        /// GetScalingKoef of the bounds when DoScaling is on, otherwise 1. Only MapToFunctionBounds
        /// reads it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferAlpineSchwefel";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public SchafferAlpineSchwefelFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {
            double schaffer = 0;

            // Compute term1 sum
            for (int i = 0; i < input.Values.Length - 1; i++)
            {
                // n components give n - 1 pair terms. A one-component vector contributes no
                // Schaffer part, only the Alpine and distance terms.
                double xi = input.Values[i];
                double xi1 = input.Values[i + 1];
                double sqSum = xi * xi + xi1 * xi1;
                double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1) + 1);
                schaffer += Math.Pow(sqSum, 0.25) * (sinValue * sinValue);
            };

            double alpine = EvaluateAlpine(input);
            // At the all-zero vector the first two terms are 0 and the last is 20, since every |0
            // - 20| is 20.
            return schaffer + (alpine / 2) + EvaluateSchweff221(input);
        }

        public double EvaluateSchweff221(Data.VectorXD input)
        {
            // For example, (20, 25) gives 5. Max throws on an empty vector.
            return (input.Values.Max((x => Math.Abs(x - 20))));
        }

        public double EvaluateAlpine(Data.VectorXD input)
        {
            // Each term |x sin x + 0.1x| is 0 at x = 0. For example, x = π gives about |0 + 0.314|
            // ≈ 0.314.
            return input.Values.Sum((x) => Math.Abs(x * Math.Sin(x) + 0.1 * x));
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
