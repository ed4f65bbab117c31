/*
 * Scores a vector by adding an Ackley term centred on 10 in every coordinate, subtracting half the
 * largest absolute coordinate, adding a Boha sum divided by 300 and adding a Griewank sum times 3.
 * Evaluate passes the same input, unscaled, to the three helper methods and combines their
 * weighted results. The constructor fixes _scalingKoef once, and only MapToFunctionBounds reads
 * it.
 */
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.Functions
{
    public class AckleyBohaGrieSchwefelFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "AckleyBohaGrieSchwefel";

        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;

        public string LatexFormula { get; } = @"";

        public string Source { get; } = "Vlastní invence";

        private double _scalingKoef;

        public AckleyBohaGrieSchwefelFunc()
        {
            // With scaling off the coefficient is 1, so the mapping applies no stretch.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            var n = input.Values.Length;
            // The shift by 10 puts the Ackley part's best point at 10 in each coordinate rather
            // than at the origin.
            var sum1 = input.Values.Sum(x => (x - 10) * (x - 10));
            var sum2 = input.Values.Sum(x => Math.Cos(2 * Math.PI * x));

            return -20 * Math.Exp(-0.2 * Math.Sqrt(sum1 / n)) - Math.Exp(sum2 / n) + 20 + Math.Exp(1) - EvaluateSchweff221(input)/2 + EvaluateBoha(input)/300 + EvaluateGriewank(input)*3;
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double EvaluateGriewank(VectorXD input)
        {
            double[] parameters = input.Values;
            int dimension = parameters.Length;

            double sum = 0.0;
            double product = 1.0;

            // Dividing by Math.Sqrt(i + 1) uses 1-based positions, so the first coordinate is
            // divided by 1. At the origin the sum is 0 and the product is 1, which gives 0.
            for (int i = 0; i < dimension; i++)
            {
                sum += parameters[i] * parameters[i];
                product *= Math.Cos(parameters[i] / Math.Sqrt(i + 1));
            }

            return (sum / 4000.0) - product + 1.0;
        }

        public double EvaluateBoha(VectorXD input)
        {
            double result = 0.0;

            double[] parameters = input.Values;

            // Each pass pairs a coordinate with the next one, so a one-element vector returns 0.
            // Example: [-5, 7] gives xi = 0 and xi1 = 0, so 0 + 0 - 0.3 - 0.4 + 0.7 = 0.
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
            // Gives the largest absolute coordinate; Max throws on an empty vector.
            return input.Values.Max(x => Math.Abs(x));
        }
    }
}
