/*
 * Scores the squared gap between the arithmetic and geometric means of the coordinates, as a
 * minimization objective over 0 to 10. Evaluate maps the input through the program-wide scaling
 * when it is on, using a coefficient fixed in the constructor. Otherwise it passes the input as is
 * to EvaluateStatic.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class AMGMFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "AMGM";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = 10;
        private double _scalingKoef;

        public int    Size = 10;
        public int    Min = 0;
        public int    Max = 10;
        public int    GridSteps = 4;
        public int    FontSize = 4;
        public int    Angle    = 1;

        public string LatexFormula { get; } = @"\left ( \frac{1}{n} \sum_{i=1}^{n} x_i - \sqrt[n]{ \prod_{i=1}^{n} x_i} \right )^2";
        public string Source { get; } = "https://benchmarks.example/collection";

        public AMGMFunc()
        {
            // The coefficient is 1 when scaling is off. It is set once, so later flag changes
            // reach Evaluate but not this value.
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
            double multiplication = 1.0;
            var numbers = input.Values;
            int count = numbers.Length;

            // An empty vector divides 0 by 0 and yields NaN.
            var avg = numbers.Sum(x => x) / count;
            foreach (var d in numbers) multiplication *= d;

            // The product is not made absolute. With two or more coordinates and a negative
            // product, Math.Pow gets a fractional exponent and returns NaN.
            double result = avg - Math.Pow(multiplication, 1.0 / count);

            // For x=(2,8) the mean is 5 and the root of 16 is 4, so the result is 1² = 1.
            return result * result;
        }
    }
}
