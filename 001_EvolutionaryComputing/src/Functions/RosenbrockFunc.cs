/*
 * Implements the Rosenbrock benchmark for minimization over -5..10, with optional mapping into the
 * bounds before EvaluateStatic scores the vector. A vector of two or more elements sums one valley
 * term per neighbouring pair. A one-element vector uses a separate formula.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class RosenbrockFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Rosenbrock";
        public double FuncMin { get; } = -5;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "\\sum_{i=1}^{n-1} \\left[ 100(x_{i+1} - x_{i})^2 + (x_i - 1)^2 \\right] ";
        public string Source => "http://deap.gel.ulaval.ca/doc/0.8/api/benchmarks.html#deap.benchmarks.rosenbrock";

        private double _scalingKoef;
        public RosenbrockFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1.0;
        }

        public double MapToFunctionBounds(double value) => ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            else
                return EvaluateStatic(input);
        }


        public static double EvaluateStatic(VectorXD input)
        {
            double sum = 0.0;
            var vec = input.Values;
            int n = vec.Length;

            // A single coordinate has no neighbour, so the result is 100·x⁴ + (1 - x)². Example: x
            // = 1 gives 100, and x = 0 gives 1.
            if (n == 1)
            {
                var x = vec[0];
                double xi0 = 0.0;
                double xi1 = xi0 - x * x;
                double xi2 = 1 - x;

                return 100.0 * xi1 * xi1 + xi2 * xi2;
            }
            else
            {
                for (int i = 1; i < n; i++)
                {
                    double x1 = vec[i - 1];
                    double x2 = vec[i];

                    double t1 = x2 - x1 * x1;
                    double t2 = 1 - x1;
                    // A pair term is zero when x1 = 1 and x2 = x1², so the all-ones vector scores
                    // 0. Example: (0, 0) gives t1 = 0 and t2 = 1, so the result is 1. An empty
                    // vector skips the loop and returns 0.
                    sum += 100 * t1 * t1 + t2 * t2;
                }
                return sum;
            }
        }
    }
}
