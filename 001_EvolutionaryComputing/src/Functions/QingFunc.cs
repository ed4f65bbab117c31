/*
 * Implements the Qing benchmark for minimization over -10..10, with optional mapping into the
 * bounds before EvaluateStatic scores the vector. EvaluateStatic sums (x_i² - i)² over the
 * coordinates. The minimum 0 is reached where each x_i² equals its 1-based position, so each
 * coordinate has two zeros, +√i and -√i.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class QingFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Qing";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public int Size = 2;
        public int GridSteps = 4;
        public int FontSize = 3;
        public int Angle = 4;
        public string LatexFormula { get; } = "\\sum_{i=1}^{n} (x_i^2 - i)^2 ";
        public string Source => "https://optbenchmarks.example";

        private double _scalingKoef;
        public QingFunc()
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
            var vec = input.Values;
            int n = vec.Length;
            double sum = 0.0;
            // The index starts at 1, the formula's 1-based i.
            int i = 1;
            foreach (double x in vec)
            {
                // Example x=(1, √2): (1-1)^2 + (2-2)^2 = 0.
                double temp = x * x - i;
                // Squaring keeps each term non-negative, so the sum is 0 only when every term is
                // 0. An empty vector gives 0.
                sum += temp * temp;
                i++;
            }
            return sum;
        }
    }
}
