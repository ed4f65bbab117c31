/*
 * Scores a vector for minimization by summing, at each position, the squares of all coordinates up
 * to and including that position. The input is used unmapped, so tempVectorForScaling is not read,
 * and the bounds copy the global bounding range.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class RotatedHyperElipsoidFunc : IFunction
    {      
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "RotatedHyperElipsoid";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = "";
        public string Source => "Vlastní invence";

        private double _scalingKoef;
        public RotatedHyperElipsoidFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            var vec = input.Values;
            int n = vec.Length;
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                double y = 0;
                // The inner loop rebuilds the prefix sum at every position, so the cost grows with
                // n², and coordinate j is counted n - j times. Example: (1, 2) gives 1 + (1 + 4) =
                // 6.
                for (int j = 0; j <= i; j++)
                {
                    y += vec[j] * vec[j];
                }
                sum += y;
            }
            return sum;
        }
    }
}
