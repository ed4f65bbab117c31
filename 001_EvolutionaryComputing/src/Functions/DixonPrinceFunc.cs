/*
 * Computes the Dixon-Price sum, (x₁-1)² plus weighted squared gaps between 2x_i² and the previous
 * coordinate, as a minimization objective on -10 to 10. Evaluate maps the input through the
 * program-wide scaling when it is on. DixonPrinceDeb01Func and DixonPrinceSchafferFunc call
 * EvaluateStatic directly.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class DixonPrinceFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "DixonPrince";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = @"(x_i - 1)^2 + \sum_{i=2}^n i(2x_i^2 - x_{i-1})^2 ";
        public string Source { get; } = "https://testlibrary.example/dixonpr.html";
        private double _scalingKoef;

        public DixonPrinceFunc()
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
            var values = input.Values;
            // Reading values[0] needs at least one coordinate. An empty vector throws
            // IndexOutOfRangeException.
            var firstMember = values[0] - 1;

            double sum = 0;
            for (int i = 1; i < values.Length; i++)
            {
                var tempVal = 2 * values[i] * values[i] - values[i - 1];
                // The loop index is zero-based, so i+1 gives the formula's one-based weight. For
                // x=(1,0.5), i=1 gives 2·0.25 - 1 = -0.5, weighted by 2, for a total of 0.5. The
                // sum is 0 at (1, ±1/√2).
                sum += (i + 1) * tempVal * tempVal;
            }

            return firstMember * firstMember + sum;
        }
    }
}
