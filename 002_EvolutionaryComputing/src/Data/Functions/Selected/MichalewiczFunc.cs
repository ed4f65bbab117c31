/*
 * Computes the Michalewicz value as a minimization target on 0 to π: the negated sum of sin(x_i)
 * times a steep power of sin(i·x_i²/π). Evaluate reads Settings.DoScaling on every call and may
 * map the input with the coefficient from the constructor. It then calls EvaluateStatic, which
 * does the arithmetic.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{

    public class MichalewiczFunc : IEvoFunction
    {
        public string LatexFormula { get => @"- x_{1} + 2 x_{2} + \left(x_{1} - x_{2}\right)^{2} + \sin\left(x_{1} + x_{2}\right) + 1 "; }
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Michalewicz";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = Math.PI;
        public string Source { get; } = "https://testfunctions.example/michal.html";
        public int FunctionIndex { get; } = 14;

        private double _scalingKoef;

        public MichalewiczFunc()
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
            // m sets the steepness: 2 * m = 20 is the power applied to the inner sine, so a term
            // is near zero unless that sine is close to ±1.
            double m = 10;
            double[] x = input.Values;
            int d = x.Length;

            double sum = 0;
            for (int i = 0; i < d; i++)
            {
                // i + 1 turns the zero-based index into the one-based weight. For x = (π/2), the
                // inner argument is (π²/4)/π = π/4, and sin(π/4)^20 = 0.5^10 ≈ 0.000977, so the
                // result is about -0.000977.
                double s = Math.Sin(x[i]) * Math.Pow(Math.Sin((i + 1) * x[i] * x[i] / Math.PI), 2 * m);
                // Terms are subtracted, so larger products push the value lower. For coordinates
                // in 0 to π, sin(x_i) is nonnegative, and every term there can only lower the sum.
                sum -= s;
            }
            return sum;
        }
    }
}
