/*
 * Implements the Mishra 02 benchmark for minimization over 0..1. Evaluate can map the input into
 * those bounds before EvaluateStatic scores it. TheSum adds the mean of each neighbouring pair,
 * and EvaluateStatic turns what remains of n after subtracting that sum into (1 + xn)^xn.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class Mishra02Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Mishra02";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = 1;
        public string LatexFormula { get; } = "(1 + x_n)^{x_n}; x_n = n - \\sum_{i=1}^{n-1} \\frac{(x_i + x_{i+1})}{2} ";
        public string Source => "https://optbenchmarks.example";

        private double _scalingKoef;
        public Mishra02Func()
        {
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

            // Example: (1, 1) gives TheSum = 1, xn = 1 and 2^1 = 2, while (0, 0) gives xn = 2 and
            // 3^2 = 9. If 1 + xn is negative and xn is not a whole number, Math.Pow returns NaN.
            double xn = n - TheSum(input);
            return System.Math.Pow(1 + xn, xn);
        }

        public static double TheSum(VectorXD input)
        {
            var vec = input.Values;
            int n = vec.Length;
            double result = 0;
            // Starting at 1 pairs each element with its predecessor, which gives n - 1 pair means.
            // A one-element vector gives 0.
            for (int i = 1; i < n; i++)
            {
                double x1 = vec[i - 1];
                double x2 = vec[i];

                result += (x1 + x2) / 2.0;
            }
            return result;
        }
    }
}
