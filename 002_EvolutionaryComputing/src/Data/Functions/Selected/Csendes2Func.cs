/*
 * Scores a vector with the Csendes sum for a minimizing search, adding x_i^6 times (2 +
 * sin(1/x_i)) for each coordinate. Both Evaluate overloads read the shared Settings.DoScaling on
 * every call. When it is set, they first pass the input, the coefficient fixed at construction and
 * FuncMin through Settings.MapToFunctionBounds, then hand the result to the static EvaluateStatic.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    public class Csendes2Func : IEvoFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Csendes2";
        public double FuncMin { get; } = -1;
        public double FuncMax { get; } = 1;
        public string LatexFormula { get; } = @"\sum_{i=1}^n x_i^6 \left[ 2 + \sin \left( \frac{1}{x_i} \right ) \right]";
        public string Source { get; } = "https://benchmarks.example/functions";
        public int FunctionIndex { get; } = 7;

        private double _scalingKoef;

        public Csendes2Func()
        {
            // The coefficient is computed once from this function's own bounds and is 1 when
            // scaling is off.
            _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
        {
            if (Settings.DoScaling)
            {
                return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            else
                return EvaluateStatic(input);
        }

        /// <summary>
        /// ICEC2013 interface implementation
        /// </summary>
        public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
        {
            // y takes the place that tempVectorForScaling has in the two-argument overload.
            if (Settings.DoScaling)
            {
                return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
            }
            else
                return EvaluateStatic(input);
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(IVectorXD input)
        {
            double[] x = input.Values;

            double sum = 0;
            foreach (var xi in x)
            {
                // A zero coordinate is skipped because 1/0 is infinity and sin of infinity is NaN,
                // which would turn the whole sum into NaN. Since x^6 ≥ 0 and 2 + sin ≥ 1, no term
                // is negative; for x = 1 the term is 2 + sin 1 ≈ 2.84.
                sum += xi == 0 ? 0 : Math.Pow(xi, 6) * (2 + Math.Sin(1 / xi));
            }
            return sum;
        }
    }
}
