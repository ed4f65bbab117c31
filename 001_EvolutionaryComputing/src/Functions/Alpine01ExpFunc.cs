/*
 * Scores a vector as Alpine01Func.EvaluateStatic plus 20 times ExponentialFunc.EvaluateStatic
 * called with the argument 5. Evaluate hands the input straight to EvaluateStatic without mapping
 * it to function bounds. _scalingKoef, fixed in the constructor, is read only by
 * MapToFunctionBounds.
 */
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.Functions
{
    public class Alpine01ExpFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "Alpine01Exp";

        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;

        public string LatexFormula { get; } = @"";

        public string Source { get; } = "Vlastní invence";
        private double _scalingKoef;

        public Alpine01ExpFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            return EvaluateStatic(input);
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            // The weight 20 multiplies only the exponential term.
            return Alpine01Func.EvaluateStatic(input) + 20 * ExponentialFunc.EvaluateStatic(input, 5);
        }
    }
}
