/*
 * Scores a candidate vector for minimization as half the sum of x⁴ - 16x² + 5x over its
 * components, as LatexFormula states. When DoScaling is on, Evaluate first sends the input, the
 * scaling factor, FuncMin of -5 and tempVectorForScaling through
 * ProgramConfiguration.MapToFunctionBounds. Otherwise EvaluateStatic scores the input directly.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class StybliskiTangFunc : IFunction, ISelectedFunction
    {
        /// <summary>
        /// GetScalingKoef(-5, 5) when DoScaling is on, otherwise 1. Evaluate and
        /// MapToFunctionBounds both use it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "StybliskiTang";
        public double FuncMin { get; } = -5;
        public double FuncMax { get; } = 5;
        public int Size = 6;
        public int GridSteps = 4;
        public int FontSize = 4;
        public int Angle = 4;
        public string LatexFormula { get; } = "\\frac{1}{2} \\sum_{i=1}^n \\left(x_{i}^4 -16x_i^2 + 5x_i\\right)";
        public string Source { get; } = "https://benchmarks.example/stybtang.html";

        public StybliskiTangFunc()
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
            // The division by 2 applies to the whole sum. For example, x = 1 gives (1 - 16 + 5) /
            // 2 = -5, and an empty vector gives 0.
            return input.Values.Sum(x => x * x * x * x - 16 * x * x + 5 * x) / 2;
        }
    }
}
