/*
 * Scores a candidate vector for minimization as ZakharovFunc's value plus 1000 times
 * ExponentialFunc's value on the same input. When DoScaling is on, Evaluate first sends the input,
 * this class's factor, FuncMin of -5 and tempVectorForScaling through
 * ProgramConfiguration.MapToFunctionBounds. Otherwise it scores the input unchanged. LatexFormula
 * shows only the Zakharov part.
 */
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class ZakharovExpFunc : IFunction
    {
        /// <summary>
        /// GetScalingKoef(-5, 10) when DoScaling is on, otherwise 1. Evaluate and
        /// MapToFunctionBounds share it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "ZakharovExp";
        public double FuncMin { get; } = -5;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "\\sum_{i=1}^{n} x_i^2 " +
            "+ \\left ( \\frac{1}{2}\\sum_{i=1}^{n} i x_i \\right )^2" +
            "+ \\left ( \\frac{1}{2} \\sum_{i=1}^{n} i x_i \\right )^4 ";
        public string Source { get; } = "Vlastní invence";

        public ZakharovExpFunc()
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
            // Only the exponential part is weighted. ZakharovFunc.EvaluateStatic is added as is;
            // for example, it is 9.3125 for (1, 1).
            return ZakharovFunc.EvaluateStatic(input) + 1000 * ExponentialFunc.EvaluateStatic(input); 
        }
    }
}
