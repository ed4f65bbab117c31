/*
 * Scores a candidate vector for minimization as the sum of its squared components, with bounds
 * from ProgramConfiguration. Evaluate and the static EvaluateStatic compute the same sum, so they
 * must be kept in step; neither applies scaling.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SphereFunc : IFunction
    {
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Sphere";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public SphereFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            // For example, (1, -2) gives 1 + 4 = 5, and an empty vector gives 0.
            return input.Values.Sum((x => x * x));
        }

        public static double EvaluateStatic(VectorXD input)
        {
            return input.Values.Sum((x => x * x));
        }
    }
}
