/*
 * Scores a vector with a Zakharov-like formula whose linear term carries a sine factor. Its bounds
 * equal the program's configured search range.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class ZakharovSinFunc : IFunction
    {
        private double _scalingKoef;
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "ZakharovSin";

        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;

        public string LatexFormula { get; } = "";
        public string Source { get; } = NameUtils.OwnWork;

        public ZakharovSinFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling
                ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax)
                : 1;
        }
        public double MapToFunctionBounds(double value)
        {
            return value.MapToMinMax(ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }
        /// <summary>
        /// Computes s1 = Σx² and s2 = Σ(0.5·(i+1)·x_i·sin x_i + 2x_i), returning s1 + s2² + s2⁴,
        /// all from input.Values directly. Example: x=(1) gives s2 ≈ 2.42, so the score is about 1
        /// + 5.86 + 34.34 = 41.2; the zero vector scores 0.
        /// </summary>
        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            double[] values = input.Values;
            double sum1 = values.Sum(x => x * x);
            double sum2 = 0;
            for (int i = 0; i < values.Length; i++)
            {
                sum2 += 0.5 * (i + 1) * values[i] * Math.Sin(values[i]) + values[i] * 2d;
            }
            return sum1 + sum2 * sum2 + sum2 * sum2 * sum2 * sum2;
        }
    }
}
