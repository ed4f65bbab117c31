/*
 * Implements the Mishra 07 benchmark for minimization over -10..10 as the square of
 * ProgramConfiguration.Product minus ProgramConfiguration.Factorial of the input. Evaluate can map
 * the input into the bounds first.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class Mishra07Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Mishra07";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "\\left [\\prod_{i=1}^{n} x_i - n! \\right]^2 ";
        public string Source => "https://optbenchmarks.example";

        private double _scalingKoef;
        public Mishra07Func()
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
            double prod = ProgramConfiguration.Product(input);
            double fac = ProgramConfiguration.Factorial(input);
            // Squaring keeps the result non-negative and makes it 0 exactly when the two values
            // are equal. Example: a product of 5 and a factorial value of 2 give (5 - 2)^2 = 9.
            double result = prod - fac;

            return result*result;
        }
    }
}
