/*
 * Scores a vector for minimization as the SalomonFunc value minus the SchafferFunc value, both
 * taken from their static methods on the same unmapped input. Evaluate uses neither
 * tempVectorForScaling nor the scaling coefficient.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class SalomonSchafferFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SalomonSchaffer";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = "1 - \\cos \\left (2 \\pi \\sqrt{\\sum_{i=1}^{n} x_i^2} \\right) + 0.1 \\sqrt{\\sum_{i=1}^n x_i^2}";
        public string Source => "Vlastní invence";

        private double _scalingKoef;
        public SalomonSchafferFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            return EvaluateStatic(input);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            // SalomonFunc.EvaluateStatic skips that class's own mapping step, so it receives the
            // coordinates exactly as they were passed in.
            double val1 = SalomonFunc.EvaluateStatic(input);
            double val2 = SchafferFunc.EvaluateStatic(input);

            return val1 - val2;
        }
    }
}
