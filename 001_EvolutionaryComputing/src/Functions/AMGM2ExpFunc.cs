/*
 * Defines a minimization objective that adds AMGM2Func's value to ten times ExponentialFunc's
 * value with every coordinate shifted by 5. Evaluate either maps the input through the
 * program-wide scaling or passes it unchanged to EvaluateStatic. The mapping uses a coefficient
 * that the constructor derives once from the 0 to 10 range.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class AMGM2ExpFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "AMGM2Exp";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = 10;
        private double _scalingKoef;

        public int    Size     = 20;
        public int    GridSteps = 4;
        public int    FontSize = 4;
        public int    Angle    = 1;

        public string LatexFormula { get; } = "AMGM2(x) + 10\\cdot Exp(x-5)";
        public string Source { get; } = "Vlastní invence";

        public AMGM2ExpFunc()
        {
            // Scaling off gives a coefficient of 1. The value is fixed here, so a later change to
            // ProgramConfiguration.DoScaling is seen by Evaluate but not by this coefficient.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            else return EvaluateStatic(input);
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            // At x=(5,5) AMGM2 gives (5-5)²=0 and the shifted exponential gives -e^0=-1, so the
            // result is -10.
            return AMGM2Func.EvaluateStatic(input) + 10 * ExponentialFunc.EvaluateStatic(input, 5);
        }
    }
}
