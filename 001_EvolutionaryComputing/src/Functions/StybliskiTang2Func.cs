/*
 * Scores a candidate vector for minimization by summing a per-component term built from sine,
 * cosine and the logarithm of |x|. Evaluate forwards the input unchanged to EvaluateStatic, which
 * needs no instance. The bounds come from ProgramConfiguration, and Evaluate applies no scaling.
 */
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class StybliskiTang2Func : IFunction
    {
        /// <summary>
        /// GetScalingKoef of the bounds when DoScaling is on, otherwise 1. Only MapToFunctionBounds
        /// reads it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "StybliskiTang2";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public int Size = 6;
        public int GridSteps = 4;
        public int FontSize = 4;
        public int Angle = 4;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public StybliskiTang2Func()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {
            return EvaluateStatic(input);
        }

        /// <summary>
        /// Each component adds 0.52(x + 5)·sin x·cos x·ln|x| minus x·sin|x|. For example, x = 1 has
        /// ln 1 = 0, so it scores -sin 1 ≈ -0.841. An empty vector sums to 0.
        /// </summary>
        public static double EvaluateStatic(Data.VectorXD input)
        {
            // At x = 0, Math.Log(0) is -Infinity and sin 0 is 0, so their product would be NaN; a
            // zero component scores its limit, 0, instead.
            return input.Values.Sum(x => x == 0 ? 0 : 0.52 * ((x + 5) * Math.Sin(x) * Math.Cos(x) * Math.Log(Math.Abs(x))) - x * Math.Sin(Math.Abs(x)));
        }
    }
}
