/*
 * Scores a vector for minimization as the SchafferFunc value plus the Ackley01Func value, both
 * taken from their static methods on the unmapped input. tempVectorForScaling and the scaling
 * coefficient play no part in Evaluate.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class SchafferAckleyFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchafferAckley";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = "Schaffer + Ackley01";
        public string Source => "Vlastní invence";

        private double _scalingKoef;
        public SchafferAckleyFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            double val1 = SchafferFunc.EvaluateStatic(input);
            double val2 = Ackley01Func.EvaluateStatic(input);

            // Neither part is shifted or mapped, unlike SchafferAckley2Func, which offsets its
            // pair terms and can map the input first.
            return val1 + val2;
        }
    }
}
