/*
 * Scores a candidate vector for minimization as half of SchafferFunc's value plus GriewankFunc's
 * value on the same input. When DoScaling is on, Evaluate first passes the input, the scaling
 * factor, FuncMin of -100 and tempVectorForScaling to ProgramConfiguration.MapToFunctionBounds,
 * then scores what that returns. Otherwise it scores the input unchanged.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class SchafferGriewankFunc : IFunction, ISelectedFunction
    {
        /// <summary>
        /// GetScalingKoef(-100, 100) when DoScaling is on, otherwise 1. Evaluate and
        /// MapToFunctionBounds share it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferGriewank";
        public double FuncMin { get; } = -100;
        public double FuncMax { get; } = 100;
        public string LatexFormula { get; } = "0.5 \\cdot Schaffer + Griewank";
        public string Source { get; } = "Vlastní invence";

        public SchafferGriewankFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            return EvaluateStatic(input); ;
        }

        public static double EvaluateStatic(VectorXD input)
        {
            double schaffer = SchafferFunc.EvaluateStatic(input);
            double griewank = GriewankFunc.EvaluateStatic(input);
            // Only the Schaffer part is halved, following LatexFormula.
            return schaffer / 2 + griewank;
        }
    }
}
