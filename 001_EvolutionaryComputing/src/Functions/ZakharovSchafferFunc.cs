/*
 * Scores a vector as a Zakharov value divided by 5000 plus a Schaffer value. When scaling is
 * enabled, the input is first rescaled into the range FuncMin to FuncMax.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class ZakharovSchafferFunc : IFunction, ISelectedFunction
    {
        private double _scalingKoef;
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "ZakharovSchaffer";
        public double FuncMin { get; } = -5;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "\\frac{Zakharov}{5000} + Schaffer";
        public string Source { get; } = NameUtils.OwnWork;

        /// <summary>
        /// _scalingKoef is read from the configuration once, at construction, and is 1 when scaling
        /// is off.
        /// </summary>
        public ZakharovSchafferFunc()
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
        /// When DoScaling is set, the score comes from the vector returned by the mapping helper,
        /// which is given the temp vector. Otherwise input is scored as given.
        /// </summary>
        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            return EvaluateStatic(input);
        }
        /// <summary>
        /// Both terms see the same vector; dividing the Zakharov term by 5000 shrinks its share of
        /// the sum.
        /// </summary>
        public static double EvaluateStatic(VectorXD input)
        {
            return ZakharovFunc.EvaluateStatic(input) / 5000 + SchafferFunc.EvaluateStatic(input);
        }
    }
}
