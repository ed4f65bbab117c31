/*
 * Implements the Salomon benchmark for minimization over -10..10, with optional mapping into the
 * bounds before EvaluateStatic scores the vector. The value depends only on the vector's Euclidean
 * length, so its contours are circles around the origin.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SalomonFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Salomon";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "1 - \\cos \\left (2 \\pi \\sqrt{\\sum_{i=1}^{n} x_i^2} \\right) + 0.1 \\sqrt{\\sum_{i=1}^n x_i^2}";
        public string Source => "https://optbenchmarks.example";

        private double _scalingKoef;
        public SalomonFunc()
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
            double sum = input.Values.Sum(x => x * x);
            double sqrtSum = System.Math.Sqrt(sum);
            // Let r be the vector's length. r = 0 gives 0, r = 1 gives 1 - 1 + 0.1 = 0.1, and (3,
            // 4) gives r = 5 and a score of 0.5. The cosine makes the surface ripple, while 0.1·r
            // raises it with distance from the origin.
            return 1 - System.Math.Cos(2 * System.Math.PI * sqrtSum) + 0.1 * sqrtSum;
        }
    }
}
