/*
 * A Mishra 07 variant for minimization over -10..10. It subtracts the value of
 * ProgramConfiguration.Factorial for the input from each coordinate, multiplies those differences,
 * and squares the product. Evaluate can map the input into the bounds first.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class Mishra072Func : IFunction, ISelectedFunction
    {       
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Mishra072";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "\\left [\\prod_{i=1}^{n} \\left(x_i - n!\\right) \\right]^2 ";
        public string Source => "https://optbenchmarks.example";

        private double _scalingKoef;
        public Mishra072Func()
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
            double prod = 1;
            // f is computed once and then subtracted from every coordinate.
            double f = ProgramConfiguration.Factorial(input);
            foreach (var x in vec)
            {
                prod *= (x - f);
            }
            // Squaring makes the result non-negative. It is 0 whenever any coordinate equals f,
            // because that factor makes the whole product zero. An empty vector leaves prod at 1
            // and returns 1.
            return prod*prod;
        }
    }
}
