/*
 * Averages sin⁶(5πx) over the coordinates and negates it, as a minimization objective on -1 to 1.
 * Evaluate maps the input through the program-wide scaling when it is on. DixonPrinceDeb01Func
 * reuses EvaluateStatic for its weighted sum.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class Deb01Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Deb01";
        public double FuncMin { get; } = -1;
        public double FuncMax { get; } = 1;
        public string LatexFormula { get; } = @"- \frac{1}{N} \sum_{i=1}^n \sin^6(5 \pi x_i)";
        public string Source { get; } = "https://benchmarks.example/collection";
        private double _scalingKoef;

        public Deb01Func()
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
            int length = numbers.Length;

            double result = 0;

            foreach (var value in numbers)
            {
                // Each term lies in [0,1] and reaches 1 where 5πx = π/2 + kπ. Within [-1,1] that
                // is x = ±0.1, ±0.3, ±0.5, ±0.7 and ±0.9, which are ten equal minima per
                // coordinate.
                result += Math.Pow(Math.Sin(5 * Math.PI * value), 6);
            }
            // For x=(0.1,0) the terms are 1 and 0, giving -0.5. An empty vector gives 0/0 = NaN.
            return -result / length;
        }
    }
}
