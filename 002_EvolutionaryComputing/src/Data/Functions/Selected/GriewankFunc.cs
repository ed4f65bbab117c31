/*
 * Computes the Griewank value for minimization over -100 to 100: a scaled sum of squares, minus a
 * product of cosines, plus 1. The Evaluate overloads consult Settings.DoScaling on each call and
 * may map the input with the coefficient fixed at construction. EvaluateStatic then builds the sum
 * and the product together in one pass.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    public class GriewankFunc : IEvoFunction
    {
        public string LatexFormula { get => @"\frac{1}{4000}\sum_{i=1}^n x_i^2 - \prod_{i=1}^n\cos\left(\frac{x_i}{\sqrt{i}}\right) + 1 "; }
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Griewank";
        public double FuncMin { get; } = -100;
        public double FuncMax { get; } = 100;
        public string Source { get; } = "https://benchmarks.example/functions";
        public int FunctionIndex { get; } = 13;

        private double _scalingKoef;

        public GriewankFunc()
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
            int d = x.Length;

            double sum = 0;
            double prod = 1;
            for (int j=0; j< d; j++)
            {
                sum += x[j] * x[j];
                // j is zero-based, so dividing by sqrt(j + 1) matches the one-based sqrt(i) of the
                // formula: the first coordinate is divided by 1, the second by √2.
                prod *= Math.Cos(x[j] / Math.Sqrt(j + 1));
            }
            // At the origin the sum is 0 and the product is 1, so the result is 0. An empty vector
            // keeps those starting values and also returns 0.
            return sum / 4000 - prod + 1;
        }
    }
}
