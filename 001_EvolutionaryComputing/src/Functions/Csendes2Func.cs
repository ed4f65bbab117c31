/*
 * Sums x⁶·(2 + sin(1/x)) over the coordinates as a minimization objective on -1 to 1. The
 * computation matches CsendesFunc term for term. Evaluate maps the input through the program-wide
 * scaling when it is on, and otherwise evaluates it directly.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class Csendes2Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Csendes2";
        public double FuncMin { get; } = -1;
        public double FuncMax { get; } = 1;
        public string LatexFormula { get; } = @"\sum_{i=1}^n x_i^6 \left[ 2 + \sin \left( \frac{1}{x_i} \right ) \right]";
        public string Source { get; } = "https://benchmarks.example/collection";
        private double _scalingKoef;

        public Csendes2Func()
        {
            // The coefficient is 1 when scaling is off, and is fixed at construction.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            else return EvaluateStatic(input);
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            var numbers = input.Values;
            int count = numbers.Length;

            double result = 0;

            foreach (var value in numbers)
            {
                // A zero coordinate is skipped because 1/0 is infinity and sin(infinity) is NaN.
                // Its x⁶ factor is 0, so skipping it adds nothing the limit would not.
                if (value != 0)
                    result += Math.Pow(value, 6) * (2 + Math.Sin(1 / value));
            }
            // Each term lies between x⁶ and 3x⁶, so the sum is never negative. For x=(0.5) it is
            // 0.015625·(2 + sin 2) ≈ 0.0455.
            return result;
        }
    }
}
