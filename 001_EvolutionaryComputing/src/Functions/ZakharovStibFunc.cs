/*
 * Scores a vector as a weighted mix of three other benchmarks, with bounds taken from the
 * program's configured search range.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class ZakharovStibFunc : IFunction
    {
        private double _scalingKoef;
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "ZakharovStib";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = "";
        public string Source { get; } = NameUtils.OwnWork;

        public ZakharovStibFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling
                ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax)
                : 1;
        }
        public double MapToFunctionBounds(double value)
        {
            return value.MapToMinMax(ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }
        /// <summary>
        /// Returns 2·Griewank − Sphere/500 + AMGM/300, all computed on the raw input vector. The
        /// Sphere term is subtracted, so a larger Sphere value lowers the score.
        /// </summary>
        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            return GriewankFunc.EvaluateStatic(input) * 2 - SphereFunc.EvaluateStatic(input) / 500.0d + AMGMFunc.EvaluateStatic(input) / 300.0d;
        }
    }
}
