/*
 * Computes -exp(-0.5·Σx²), a bell-shaped minimization objective on -1 to 1. Evaluate maps the
 * input through the program-wide scaling when it is on. A second EvaluateStatic overload moves the
 * centre by a shift; AMGM2ExpFunc calls it with a shift of 5.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class ExponentialFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string      Name { get; } = "Exponential";
        public double      FuncMin { get; } = -1;
        public double      FuncMax { get; } = 1;
        public string LatexFormula { get; } = @"-e^{-0.5 \sum_{i=1}^n x_i^2} ";
        public string Source { get; } = "https://benchmarks.example/collection";
        private double _scalingKoef;

        public ExponentialFunc()
        {
            // The coefficient is 1 when scaling is off, and is fixed at construction.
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
            int d = 1, c = 1;
            var cpy = input.Values;
            int variantValues = cpy.Length;

            var exponent = cpy.Sum(x => x * x);

            // The result stays above -1 and below 0 unless exp underflows, and equals -1 at the
            // origin. For x=(1,1) the exponent is 2, giving -e^-1 ≈ -0.368. An empty vector sums
            // to 0 and also gives -1.
            return -Math.Exp(-0.5 * exponent);
        }

        /// <summary>
        /// Subtracts the same shift from every coordinate, which moves the minimum of -1 to (shift,
        /// …, shift). With shift 5 and x=(5,6) the exponent is 1, giving -e^-0.5 ≈ -0.607.
        /// </summary>
        public static double EvaluateStatic(VectorXD input, double shift)
        {
            int d = 1, c = 1;
            var cpy = input.Values;
            int variantValues = cpy.Length;

            var exponent = cpy.Sum(x => (x-shift)*(x-shift));

            return -Math.Exp(-0.5 * exponent);
        }
    }
}
