/*
 * Computes the Drop-Wave value from the squared length of the input vector alone, as a
 * minimization target with bounds -5.12 to 5.12. Both Evaluate overloads read Settings.DoScaling
 * on each call. When it is set, they map the input with the coefficient computed once in the
 * constructor before calling EvaluateStatic.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    public class DropWaveFunc : IEvoFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "DropWave";
        public double FuncMin { get; } = -5.12;
        public double FuncMax { get; } = 5.12;
        public string LatexFormula { get; } = @"- \frac{1 + \cos\left(12 \sqrt{\sum_{i=1}^{n} x_i^{2}}\right)}{2 + 0.5 \sum_{i=1}^{n} x_i^{2}} ";
        public string Source { get; } = "https://benchmarks.example/functions";
        public int FunctionIndex { get; } = 12;

        private double _scalingKoef;

        public DropWaveFunc()
        {
            _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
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
            if (Settings.DoScaling)
            {
                return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
            }
            else
                return EvaluateStatic(input);
        }

        public static double EvaluateStatic(IVectorXD input)
        {
            double[] x = input.Values;

            // Only the squared norm enters the formula, so any two points at the same distance
            // from the origin score the same.
            var sum = x.Sum(x => x*x);
            // The denominator is at least 2, so there is no division by zero. At the origin the
            // value is -(1 + cos 0) / 2 = -1; an empty vector has sum 0 and gives the same -1.
            return -(1 + Math.Cos(12*Math.Sqrt(sum))) / (2 + 0.5 * sum);
        }
    }
}
