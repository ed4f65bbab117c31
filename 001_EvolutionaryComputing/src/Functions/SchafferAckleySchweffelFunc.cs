/*
 * Scores a candidate vector for minimization as the sum of three terms: a Schaffer-style chain
 * over adjacent component pairs, an Ackley term, and the largest distance of any component from
 * 20. Evaluate builds the pair chain inline, then adds the results of EvaluateAckley and
 * EvaluateSchweff221. EvaluateSchaffer applies the same pair formula to a single pair. The bounds
 * come from ProgramConfiguration, and Evaluate scores the input as given, without consulting
 * DoScaling or tempVectorForScaling.
 */
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SchafferAckleySchweffelFunc : IFunction
    {
        /// <summary>
        /// Set once in the constructor: GetScalingKoef of the bounds when DoScaling is on,
        /// otherwise 1. Only MapToFunctionBounds reads it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferAckleySchweffel";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public SchafferAckleySchweffelFunc()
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
                // Each step pairs component i with i + 1, so n components give n - 1 terms and a
                // single component gives none. At (0, 0) sqSum is 0, so the term is 0.
                double xi = input.Values[i];
                double xi1 = input.Values[i + 1];
                double sqSum = xi * xi + xi1 * xi1;
                double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1) + 1);
                schaffer += Math.Pow(sqSum, 0.25) * (sinValue * sinValue);
            };

            double ackley = EvaluateAckley(input);
            return ackley + schaffer + EvaluateSchweff221(input);
        }

        public double EvaluateSchweff221(Data.VectorXD input)
        {
            // This is the largest |x - 20| over the components; for example, (20, 25) gives 5. It
            // is 0 only when every component is 20, and Max throws on an empty vector.
            return (input.Values.Max((x => Math.Abs(x - 20))));
        }

        public double EvaluateAckley(Data.VectorXD input)
        {
            var length = input.Values.Length;
            var sumCos = input.Values.Sum((x) => Math.Cos(2 * Math.PI * x));
            var sumProduct = input.Values.Sum((x) => x * x);
            // At the all-zero vector, sumProduct is 0 and sumCos equals length, so the result is
            // -20 - e + 20 + e = 0.
            return -20 * Math.Exp(-0.2 * Math.Sqrt(sumProduct/length)) - Math.Exp(sumCos/length) + 20 + Math.Exp(1);
        }

        public double EvaluateSchaffer(double a, double b)
        {
            double schaffer = 0;

            // Compute term1 sum
            double xi = a;
            double xi1 = b;
            double sqSum = xi * xi + xi1 * xi1;
            double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1) + 1);
            schaffer += Math.Pow(sqSum, 0.25) * (sinValue * sinValue);

            return schaffer;

        }
    }
}
