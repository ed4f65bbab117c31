/*
 * Scores a vector as an Ackley term centred on 10 in each coordinate, minus half the largest
 * absolute coordinate, plus a Boha sum divided by 300. Evaluate computes the Ackley part inline
 * and calls the two helpers on the same unscaled input. _scalingKoef is set once in the
 * constructor and is read only by MapToFunctionBounds.
 */
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.Functions
{
    public class AckleyBohaSchwefelFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "AckleyBohaSchwefel";

        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;

        public string LatexFormula { get; } = @"";

        public string Source { get; } = "Vlastní invence";
        private double _scalingKoef;

        public AckleyBohaSchwefelFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            var n = input.Values.Length;
            // Measuring distance from 10 moves the Ackley optimum to 10 in every coordinate.
            var sum1 = input.Values.Sum(x => (x - 10) * (x - 10));
            var sum2 = input.Values.Sum(x => Math.Cos(2 * Math.PI * x));

            return -20 * Math.Exp(-0.2 * Math.Sqrt(sum1 / n)) - Math.Exp(sum2 / n) + 20 + Math.Exp(1) - EvaluateSchweff221(input) / 2 + EvaluateBoha(input) / 300;
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double EvaluateBoha(VectorXD input)
        {
            double result = 0.0;

            double[] parameters = input.Values;

            // Consecutive coordinates are paired and shifted by +5 and -7, so a pair's term is 0
            // at x_i = -5, x_{i+1} = 7. With one coordinate the loop does not run and the method
            // returns 0.
            for (int i = 0; i < parameters.Length - 1; i++)
            {
                double xi = parameters[i] + 5;
                double xi1 = parameters[i + 1] - 7;

                result += xi * xi
                        + 2 * xi1 * xi1
                        - 0.3 * Math.Cos(3 * Math.PI * xi)
                        - 0.4 * Math.Cos(4 * Math.PI * xi1)
                        + 0.7;
            }

            return result;
        }

        public double EvaluateSchweff221(VectorXD input)
        {
            // Example: [3, -8, 5] gives 8. An empty vector makes Max throw.
            return input.Values.Max(x => Math.Abs(x));
        }
    }
}
