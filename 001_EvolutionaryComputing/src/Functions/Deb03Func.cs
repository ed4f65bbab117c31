/*
 * Averages sin⁶ of a warped coordinate, 5π(|x|^0.75 - 0.05), and negates it, as a minimization
 * objective on -1 to 1. Evaluate maps the input through the program-wide scaling when it is on,
 * and otherwise evaluates it directly.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class Deb03Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Deb03";
        public double FuncMin { get; } = -1;
        public double FuncMax { get; } = 1;
        public string LatexFormula { get; } = @"- \frac{1}{N} \sum_{i=1}^n \sin^6 \left[ 5 \pi\left ( x_i^{3/4} - 0.05 \right) \right ] ";
        public string Source { get; } = "https://benchmarks.example/collection";
        private double _scalingKoef;

        public Deb03Func()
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
            // An empty vector makes the final division 0/0, which is NaN.
            int length = numbers.Length;

            double result = 0;

            // A term reaches 1 where |x|^0.75 - 0.05 is 0.1, 0.3, 0.5 and so on. That puts its
            // peaks near |x| ≈ 0.080, 0.247, 0.451, 0.681 and 0.934, which are unevenly spaced,
            // unlike Deb01.
            foreach (var value in numbers)
            {
                // The power is taken of |x|, as a negative base gives NaN, so a negative
                // coordinate scores as its mirror. For x=0 the term is sin^6(-0.25π) = 0.125.
                result += Math.Pow(Math.Sin(5 * Math.PI * (Math.Pow(Math.Abs(value), 0.75) - 0.05)), 6);
            }
            // Averaging keeps the score in [-1, 0].
            return -result / length;
        }
    }
}
