/*
 * Combines two objectives as 0.02 times DixonPrinceFunc plus 10 times Deb01Func, on the range -10
 * to 10. Evaluate maps the input through the program-wide scaling when it is on, and then calls
 * EvaluateStatic.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class DixonPrinceDeb01Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "DixonPrinceDeb01";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "0.02 \\cdot DixonPrince  + 10 \\cdot Deb01";
        public string Source { get; } = "Vlastní invence";
        private double _scalingKoef;

        public DixonPrinceDeb01Func()
        {
            // The coefficient is 1 when scaling is off, and is fixed at construction.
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
            // For x=(0.1,0.1), Dixon-Price is 0.81 + 2·(0.02 - 0.1)² = 0.8228, which weighs
            // 0.0165. Deb01 is -1, which weighs -10, so the total is about -9.98 and the Deb01
            // part dominates near its peaks.
            return DixonPrinceFunc.EvaluateStatic(input) * 0.02 + Deb01Func.EvaluateStatic(input) * 10;
        }
    }
}
