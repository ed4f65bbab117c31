/*
 * Computes the drop-wave surface, minus (1 + cos(12r)) over (2 + 0.5r²), where r is the Euclidean
 * norm. It is a minimization objective on -5.12 to 5.12. Evaluate maps the input through the
 * program-wide scaling when it is on, and then calls EvaluateStatic.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class DropWaveFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "DropWave";
        public double FuncMin { get; } = -5.12;
        public double FuncMax { get; } = 5.12;
        public string LatexFormula { get; } = @"- \frac{1 + \cos\left(12 \sqrt{\sum_{i=1}^{n} x_i^{2}}\right)}{2 + 0.5 \sum_{i=1}^{n} x_i^{2}} ";
        public string Source { get; } = "https://benchmarks.example/collection";
        private double _scalingKoef;

        public DropWaveFunc()
        {
            // The coefficient is 1 when scaling is off, and is fixed at construction.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            else return EvaluateStatic(input);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            int d = 1, c = 1;
            var cpy = input.Values;
            int count = cpy.Length;
            double sumOfSquares = cpy.Sum(x => x * x);

            // The denominator is at least 2 and the numerator lies in [0,2], so the result stays
            // in [-1,0]. At the origin it is -2/2 = -1. At r = π/6 ≈ 0.524, cos(2π) = 1 and r² ≈
            // 0.274, giving about -0.936.
            return -(1 + Math.Cos(12 * Math.Sqrt(sumOfSquares))) / (2 + 0.5 * sumOfSquares);
        }
    }
}
