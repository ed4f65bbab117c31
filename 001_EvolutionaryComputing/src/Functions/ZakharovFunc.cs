/*
 * Scores a candidate vector for minimization by the Zakharov formula in LatexFormula. When
 * DoScaling is on, Evaluate first passes the input, the scaling factor, FuncMin of -10 and
 * tempVectorForScaling to ProgramConfiguration.MapToFunctionBounds; otherwise it scores the input
 * unchanged. EvaluateStatic needs no instance and is also called by ZakharovExpFunc and
 * ZakharovExp2Func, so any change to it reaches their scores too.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class ZakharovFunc : IFunction, ISelectedFunction
    {
        /// <summary>
        /// GetScalingKoef(-10, 10) when DoScaling is on, otherwise 1. Evaluate and
        /// MapToFunctionBounds share it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Zakharov";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = " \\sum_{i=1}^{n} x_i^2" +
            " + \\left ( \\frac{1}{2}\\sum_{i=1}^{n} i x_i \\right )^2" +
            "+ \\left ( \\frac{1}{2} \\sum_{i=1}^{n} i x_i \\right )^4 ";
        public string Source { get; } = "https://benchmarks.example";

        public ZakharovFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            return EvaluateStatic(input);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            double sum1 = input.Values.Sum((x => x * x));
            double[] inputVals = input.Values;
            double sum2 = 0;
            for (int i = 0; i < inputVals.Length; i++)
            {
                // Weights run from 1 to n, so index i uses i + 1, and sum2 is half the weighted
                // sum.
                sum2 += 0.5 * (i + 1) * inputVals[i];
            }
            // For (1, 1): sum1 is 2, sum2 is 0.5 + 1 = 1.5, and the result is 2 + 2.25 + 5.0625 =
            // 9.3125. The all-zero vector and an empty vector both give 0.
            return sum1 + (sum2 * sum2) + sum2 * sum2 * sum2 * sum2;
        }
    }
}
