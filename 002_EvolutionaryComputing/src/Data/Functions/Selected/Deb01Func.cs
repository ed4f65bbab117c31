/*
 * Scores a vector as the negated mean of sin^6(5πx_i), a minimization target whose values lie
 * between -1 and 0. Each Evaluate overload looks at Settings.DoScaling on every call. When it is
 * set, the overload maps the input with the coefficient computed in the constructor before passing
 * it to EvaluateStatic.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    public class Deb01Func : IEvoFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Deb01";
        public double FuncMin { get; } = -1;
        public double FuncMax { get; } = 1;
        public string LatexFormula { get; } = @"- \frac{1}{N} \sum_{i=1}^n \sin^6(5 \pi x_i)";
        public string Source { get; } = "https://benchmarks.example/functions";
        public int FunctionIndex { get; } = 10;

        private double _scalingKoef;

        public Deb01Func()
        {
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
            int d = x.Length;

            double result = 0;
            foreach (var xi in x)
            {
                // Each term lies between 0 and 1 and reaches 1 where 5πx is an odd multiple of
                // π/2, for example x = 0.1 or x = 0.3.
                result += Math.Pow(Math.Sin(5 * Math.PI * xi), 6);
            }

            // Dividing by the length keeps the result between -1 and 0 in any dimension: x = (0.1,
            // 0) gives -(1 + 0) / 2 = -0.5. An empty vector gives 0/0, so the result is NaN.
            return -result/d;
        }
    }
}
