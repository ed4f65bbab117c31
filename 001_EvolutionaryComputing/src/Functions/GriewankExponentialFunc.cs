/*
 * Scores a vector for minimization as the Griewank value, plus 50 times a negated Gaussian bump,
 * plus the ZakharovFunc value divided by one million. Evaluate uses the input unmapped, so
 * tempVectorForScaling is not read. The bounds simply copy the global bounding range.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class GriewankExponentialFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "GriewankExponential";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = "";
        public string Source => "Vlastní invence";

        private double _scalingKoef;
        public GriewankExponentialFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            // The middle term can lower the score by up to 50 near the origin, where
            // EvaluateExponential reaches -1. Dividing the Zakharov term by 1e6 keeps its weight
            // small next to the other two.
            return EvaluateGriewank(input) + EvaluateExponential(input) * 50 + ZakharovFunc.EvaluateStatic(input) / 1000000.0;
        }

        public double EvaluateGriewank(VectorXD input)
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
            // At the origin the sum is 0 and every cosine is 1, so the result is 0 - 1 + 1 = 0.
            return sum / 4000.0 - prod + 1.0;
        }
        public double EvaluateExponential(VectorXD input)
        {
            int a = 1;
            int c = 1;
            var vec = input.Values;
            int length = vec.Length;
            // Example: (1, 1) gives Σx² = 2, and -exp(-1) ≈ -0.368. The value rises toward 0 as
            // the vector moves away from the origin.
            double x = vec.Sum(x => x * x);
            return -System.Math.Exp(-0.5 * x);
        }
    }
}
