/*
 * Scores the squared gap between the arithmetic mean of the coordinates and the n-th root of the
 * absolute value of their product, as a minimization objective over 0 to 10. Evaluate maps the
 * input through the program-wide scaling when it is on, and otherwise sends it straight to
 * EvaluateStatic. AMGM2ExpFunc also calls EvaluateStatic directly.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class AMGM2Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "AMGM2";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = 10;
        private double _scalingKoef;

        public int    Size = 10;
        public int    GridSteps = 4;
        public int    FontSize = 4;
        public int    Angle    = 1;

        public string LatexFormula { get; } = @"\left ( \frac{1}{n} \sum_{i=1}^{n} x_i - \sqrt[n]{| \prod_{i=1}^{n} x_i|} \right )^2";
        public string Source { get; } = "https://benchmarks.example/collection";

        public AMGM2Func()
        {
            // The coefficient is 1 when scaling is off and is not recomputed if the flag changes
            // after construction.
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
            double multiplication = 1.0;
            var numbers = input.Values;
            int count = numbers.Length;

            // Sum returns a double, so an empty vector gives 0/0 = NaN here and the whole result
            // is NaN.
            var avg = numbers.Sum(x => x) / count;
            // Any zero coordinate makes the product 0, so the root term drops out and the score is
            // just the squared mean.
            foreach (var d in numbers) multiplication *= d;

            // Calculate the absolute multiplication powered to 1/count
            double result = avg - Math.Pow(Math.Abs(multiplication), 1.0 / count);

            // For x=(1,4) the mean is 2.5 and the root of 4 is 2, giving 0.5² = 0.25. Equal
            // coordinates always score 0.
            return result * result;
        }
    }
}
