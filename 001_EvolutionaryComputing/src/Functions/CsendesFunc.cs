/*
 * Sums x⁶·(2 + sin(1/x)) over the coordinates as a minimization objective on -1 to 1. Evaluate
 * maps the input through the program-wide scaling when it is on and then calls EvaluateStatic.
 * CsendesSinFunc and CsendesExpFunc call EvaluateStatic directly as the base of their own
 * formulas.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class CsendesFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string      Name { get; } = "Csendes";
        public double      FuncMin { get; } = -1;
        public double      FuncMax { get; } = 1;

        public int    Size = 5;
        public int    GridSteps = 4;
        public int    FontSize = 4;
        public int    Angle    = 4;

        public string LatexFormula { get; } = @"\sum_{i=1}^n x_i^6 \left[ 2 + \sin \left( \frac{1}{x_i} \right ) \right] ";
        public string Source { get; } = "https://benchmarks.example/collection";

        private double _scalingKoef;

        public CsendesFunc()
        {
            // The coefficient is 1 when scaling is off. It is set once, so later flag changes
            // reach Evaluate but not this value.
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
                // Zero coordinates are skipped to avoid sin(1/0) = NaN. Their x⁶ factor makes the
                // term 0 anyway.
                if (value != 0)
                    result += Math.Pow(value, 6) * (2 + Math.Sin(1 / value));
            }
            // Since sin stays in [-1,1], each term is between x⁶ and 3x⁶, so the sum is 0 only at
            // the origin. For x=(1) it is 2 + sin 1 ≈ 2.84.
            return result;
        }
    }
}
