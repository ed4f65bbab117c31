/*
 * Scores a vector for minimization as the sum of three terms: the Griewank value computed inline,
 * a Boha-style sum over neighbouring pairs divided by 160, and minus the largest |x + 10| over all
 * coordinates. Evaluate uses the input exactly as given and never maps it into FuncMin..FuncMax,
 * so tempVectorForScaling is not read. The bounds copy ProgramConfiguration.BoundingMin and
 * BoundingMax. EvaluateGriewank is a separate two-variable form of the first term.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class GriewankBohaSchwefelFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "GriewankBohaSchwefel";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = "";
        public string Source => "Vlastní invence";

        private double _scalingKoef;
        public GriewankBohaSchwefelFunc()
        {
            // The coefficient is 1.0 when scaling is off. MapToFunctionBounds passes it to
            // ValueMapper together with the global lower bound and FuncMin.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            var vec = input.Values;
            int n = vec.Length;
            double sum = 0;
            double prod = 1;
            for (int i = 0; i < n; i++)
            {
                sum += vec[i] * vec[i];
                prod *= System.Math.Cos(vec[i] / System.Math.Sqrt(i + 1));
            }
            // At the origin the Griewank part is 0 - 1 + 1 = 0, so the pair sum and the max term
            // decide the value. An empty vector makes the LINQ Max in EvaluateSchweff221 throw
            // InvalidOperationException.
            return sum / 4000.0 - prod + 1.0 + EvaluateBoha(input) / 160 - EvaluateSchweff221(input);
        }

        public double EvaluateGriewank(double x, double y)
        {
            double sum = 0;
            double prod = 1;

            sum += x * x;
            prod *= System.Math.Cos(x / System.Math.Sqrt(1));

            sum += y * y;
            prod *= System.Math.Cos(y / System.Math.Sqrt(2));

            return sum / 4000.0 - prod + 1.0;
        }

        public double EvaluateSchweff221(VectorXD input)
        {
            // Example: (-10, 3) gives max(0, 13) = 13. Subtracting this term lowers the score as
            // coordinates move away from -10.
            return input.Values.Max(x => System.Math.Abs(x + 10.0));
        }
        public double EvaluateBoha(VectorXD input)
        {
            double sum = 0;
            var values = input.Values;
            for (int i = 0; i < values.Length - 1; i++)
            {
                var x1 = values[i] + 5;
                var x2 = values[i + 1] - 7;
                // A pair term is zero at values[i] = -5 and values[i+1] = 7, where it becomes 0 +
                // 0 - 0.3 - 0.4 + 0.7 = 0. A one-element vector skips the loop and gives 0.
                sum += x1 * x1 + 2 * x2 * x2 - 0.3 * System.Math.Cos(3 * System.Math.PI * x1) - 0.4 * System.Math.Cos(4 * System.Math.PI * x2) + 0.7;
            }
            return sum;
        }
    }
}
