/*
 * Scores a candidate vector for minimization as ZakharovFunc's value, plus 1000 times
 * ExponentialFunc's value, plus 10000 times ExponentialFunc's value called with the extra argument
 * 5. When DoScaling is on, Evaluate first maps the input through
 * ProgramConfiguration.MapToFunctionBounds with this class's factor, FuncMin of -5 and
 * tempVectorForScaling. Otherwise it scores the input unchanged.
 */
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class ZakharovExp2Func : IFunction, ISelectedFunction
    {
        /// <summary>
        /// GetScalingKoef(-5, 10) when DoScaling is on, otherwise 1. Evaluate and
        /// MapToFunctionBounds share it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "ZakharovExp2";
        public double FuncMin { get; } = -5;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "Zakharov(x) + 1000\\cdot Exp(x) + 10000 \\cdot Exp(x-5)";
        public string Source { get; } = "Vlastní invence";

        public ZakharovExp2Func()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            return EvaluateStatic(input); ;
        }

        public static double EvaluateStatic(Data.VectorXD input)
        {
            // All three parts read the same input, so they are evaluated at one point. The weights
            // 1000 and 10000 follow LatexFormula.
            return ZakharovFunc.EvaluateStatic(input) + 1000 * ExponentialFunc.EvaluateStatic(input) + 10000 * ExponentialFunc.EvaluateStatic(input, 5);
        }
    }
}
