/*
 * A Michalewicz variant for minimization whose Evaluate weights each term by cos(x) instead of
 * sin(x). It uses the input unmapped, so tempVectorForScaling is not read. EvaluateMichalewicz is
 * a separate two-variable form of the plain Michalewicz sum, using the sin weight and position
 * factors 1 and 2.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class MichalewiczSinFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "MichalewiczSin";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = System.Math.PI;
        public string LatexFormula { get; } = "";
        public string Source => "Vlastní invence";

        private double _scalingKoef;
        public MichalewiczSinFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            double m = 10.0;
            var vec = input.Values;
            int n = vec.Length;
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                // cos(x) is negative for x in (π/2, π], so terms in that range raise the sum
                // instead of lowering it. At x = π/2 the term is 0.
                var temp = System.Math.Cos(vec[i]) * System.Math.Pow(System.Math.Sin(((i + 1) * vec[i] * vec[i]) / System.Math.PI), 2 * m);
                sum -= temp;
            }

            return sum;
        }

        public double EvaluateMichalewicz(double x, double y)
        {
            double m = 10.0;
            double sum = 0;

            // This gives the same value as MichalewiczFunc.EvaluateStatic on the two-element
            // vector (x, y).
            var temp = System.Math.Sin(x) * System.Math.Pow(System.Math.Sin((1 * x * x) / System.Math.PI), 2 * m);
            sum -= temp;

            temp = System.Math.Sin(y) * System.Math.Pow(System.Math.Sin((2 * y * y) / System.Math.PI), 2 * m);
            sum -= temp;

            return sum;
        }

    }
}
