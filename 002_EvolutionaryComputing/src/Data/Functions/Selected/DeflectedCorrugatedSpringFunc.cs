/*
 * Computes a deflected corrugated spring value for minimization: 0.1 times the sum, over the
 * coordinates, of each squared distance from 0.5 minus a cosine of the overall distance. As in the
 * sibling functions, the Evaluate overloads consult Settings.DoScaling on each call. When it is
 * set, they map the input with a coefficient fixed in the constructor before calling
 * EvaluateStatic.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    /// <summary>
    /// https://www.geatbx.com/docu/fcnindex-01.html#P126_5030
    /// </summary>
    public class DeflectedCorrugatedSpringFunc : IEvoFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "D. C. Spring";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = 4;
        public string LatexFormula { get; } = @"0.1\sum_{i=1}^n \left[ (x_i - \alpha)^2 - \cos \left( K \sqrt {\sum_{i=1}^n (x_i - \alpha)^2}\right ) \right ] ";
        public string Source { get; } = "https://benchmarks.example/functions";
        public int FunctionIndex { get; } = 9;
        private double _scalingKoef;
        /// <summary>
        /// Only the constructor reads this field. EvaluateStatic is static and cannot reach it, so
        /// it holds its own ALFA of 0.5, and the two values must change together.
        /// </summary>
        private double _alpha = 0.5;

        public DeflectedCorrugatedSpringFunc() {
            // FuncMax is reassigned from alpha before the coefficient is computed, so the
            // coefficient uses 2 / 0.5 = 4. The assignment must stay first so that a changed alpha
            // reaches the coefficient.
            FuncMax = 2 / _alpha;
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
            double ALFA = 0.5;
            double K = 0.3;
            var x = input.Values;
            
            double sum = 0;
            foreach(var xi in x)  {
                // The inner sum runs over the whole vector for every element, making this O(n²);
                // the result is 0.1 * (S - d * cos(K * sqrt(S))), where S is the squared distance
                // from alpha.
                sum += (xi - ALFA) * (xi - ALFA) - Math.Cos(K * Math.Sqrt(x.Sum(y => (y - ALFA) * (y - ALFA))));
            }

            // Where every coordinate equals alpha, the squared distance is 0 and each term is 0 -
            // cos 0 = -1. For two coordinates this gives 0.1 * -2 = -0.2, and in general the value
            // there is -0.1 times the dimension.
            return 0.1*sum;
        }
    }
}
