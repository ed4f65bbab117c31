/*
 * Scores a candidate vector for minimization by summing a Schaffer term over each pair of adjacent
 * components. Evaluate forwards to EvaluateStatic, which SchafferAlpineFunc and
 * SchafferGriewankFunc also call, so any change to the formula changes their scores too. Evaluate
 * applies no scaling itself and does not read tempVectorForScaling.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System;

namespace EvolutionaryComputing.Functions
{
    public class SchafferFunc : IFunction, ISelectedFunction
    {
        /// <summary>
        /// GetScalingKoef(-100, 100) when DoScaling is on, otherwise 1. Only MapToFunctionBounds
        /// reads it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Schaffer";
        public double FuncMin { get; } = -100;
        public double FuncMax { get; } = 100;
        public string LatexFormula { get; } = "\\sum_{i=1}^{n-1} \\left({x_i^2 + x_{i+1}^2}\\right)^{0.25} " +
            "\\cdot \\left[ \\sin^2 \\left(50 \\cdot \\left({x_i^2 + x_{i+1}^2}\\right)^{0.1} \\right) + 1 \\right]";
        public string Source { get; } = "http://deap.gel.ulaval.ca/doc/0.8/api/benchmarks.html#deap.benchmarks.schaffer";

        public SchafferFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            return EvaluateStatic(input);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            // With one component there are no adjacent pairs, so the single value is paired with
            // 0. For example, (3) is scored as the pair (3, 0).
            if (input.Values.Length == 1)
            {
                double xi = input.Values[0];
                double xi1 = 0;
                double sqSum = xi * xi + xi1 * xi1;
                double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1));
                return Math.Pow(sqSum, 0.25) * (sinValue * sinValue + 1);
            }

            double schaffer = 0;

            // Compute term1 sum
            for (int i = 0; i < input.Values.Length - 1; i++)
            {
                double xi = input.Values[i];
                double xi1 = input.Values[i + 1];
                double sqSum = xi * xi + xi1 * xi1;
                double sinValue = Math.Sin(50 * Math.Pow(sqSum, 0.1));
                // Here the +1 sits outside the squared sine, so each term is at least (x_i² +
                // x_{i+1}²)^0.25, and it is 0 at (0, 0). An empty vector skips the loop and scores
                // 0.
                schaffer += Math.Pow(sqSum, 0.25) * (sinValue * sinValue + 1);
            };

            return schaffer;
        }
    }
}
