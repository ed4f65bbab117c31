/*
 * Computes the same Csendes sum as the Csendes2 variant, for minimization. CsendesSinFunc also
 * calls this EvaluateStatic, so changing it changes both. Evaluate checks Settings.DoScaling on
 * each call and, when it is set, maps the input with the scaling coefficient and FuncMin before
 * evaluating. MapToFunctionBounds applies the matching mapping to a single value through
 * ValueMapper.MapToMinMax, with Settings.BoundingMin as the source lower bound.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    /// <summary>
    /// https://www.mathworks.com/matlabcentral/fileexchange/67090-csendes-test-function
    /// </summary>
    public class CsendesFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Csendes";
        public double FuncMin { get; } = -1;
        public double FuncMax { get; } = 1;
        public int Size = 5;
        public int GridSteps = 4;
        public int FontSize = 4;
        public int Angle = 4;
        public string LatexFormula { get; } = @"\sum_{i=1}^n x_i^6 \left[ 2 + \sin \left( \frac{1}{x_i} \right ) \right] ";
        public string Source { get; } = "https://benchmarks.example/functions";
        public int FunctionIndex { get; } = 8;
        private double _scalingKoef;

        public CsendesFunc()
        {
            // The coefficient depends only on FuncMin and FuncMax, so it is taken once per
            // instance; with scaling off it is 1.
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
                // The guard keeps x = 0 from producing 0 * NaN. The sum is never negative and is 0
                // at the origin; for x = (1, -1) it is (2 + sin 1) + (2 - sin 1) = 4.
                sum += xi == 0 ? 0 : Math.Pow(xi, 6) * (2 + Math.Sin(1 / xi));
            }
            return sum;
        }
    }
}
