/*
 * Scores a candidate vector for minimization as SchafferFunc's value plus half of Alpine01Func's
 * value, both taken on the same input. When DoScaling is on, Evaluate first hands the input, this
 * class's scaling factor, FuncMin of -10 and tempVectorForScaling to
 * ProgramConfiguration.MapToFunctionBounds; otherwise it passes the input on unchanged.
 * EvaluateStatic holds the formula and needs no instance.
 */
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class SchafferAlpineFunc : IFunction, ISelectedFunction
    {
        /// <summary>
        /// Set once in the constructor from GetScalingKoef(-10, 10) when DoScaling is on, otherwise
        /// 1. Both Evaluate and MapToFunctionBounds use it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferAlpine";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "Schaffer + 0.5 \\cdot Alpine01";
        public string Source { get; } = "Vlastní invence";

        public SchafferAlpineFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        /// <summary>
        /// As in SchafferGriewankFunc, the input is mapped into -10..10 first when DoScaling is on.
        /// </summary>
        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            return EvaluateStatic(input);
        }

        public static double EvaluateStatic(Data.VectorXD input)
        {
            double schaffer = SchafferFunc.EvaluateStatic(input);
            double alpine = Alpine01Func.EvaluateStatic(input);
            // Only the Alpine part is halved before adding, matching the 0.5 weight in
            // LatexFormula.
            return schaffer + (alpine / 2);
        }
    }
}
