/*
 * Implements the Griewank benchmark for minimization over -100..100. When
 * ProgramConfiguration.DoScaling is set, Evaluate first hands the input, the coefficient from the
 * constructor, FuncMin and the scratch vector to ProgramConfiguration.MapToFunctionBounds. It then
 * scores the returned vector with EvaluateStatic; otherwise it scores the input directly.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System;

namespace EvolutionaryComputing.Functions
{
    public class GriewankFunc : IFunction, ISelectedFunction
    {
        public string LatexFormula { get => "\\frac{1}{4000}\\sum_{i=1}^n x_i^2 - \\prod_{i=1}^n\\cos\\left(\\frac{x_i}{\\sqrt{i}}\\right) + 1 "; }
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Griewank";
        public double FuncMin { get; } = -100;
        public double FuncMax { get; } = 100;
        public string Source => "https://optbenchmarks.example";

        private double _scalingKoef;
        public GriewankFunc()
        {
            // The coefficient depends only on the fixed bounds, so it is computed once per
            // instance. It is 1.0 when scaling is off.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            else
                return EvaluateStatic(input);
        }


        public static double EvaluateStatic(VectorXD input)
        {
            var vec = input.Values;
            int n = vec.Length;
            double sum = 0;
            double prod = 1;
            for (int i = 0; i < n; i++)
            {
                sum += vec[i] * vec[i];
                // The divisor √(i+1) uses 1-based positions, so the second coordinate is divided
                // by √2. Example: x = (0, 0) gives sum 0, prod 1 and result 0.
                prod *= System.Math.Cos(vec[i] / System.Math.Sqrt(i + 1));
            }
            return sum / 4000.0 - prod + 1.0;
        }
    }
}
