/*
 * Implements the Michalewicz benchmark with m = 10 for minimization over 0..π. As in the other
 * selected functions, Evaluate can map the input into those bounds before EvaluateStatic scores
 * it. Each coordinate subtracts sin(x)·sin((i+1)x²/π)^20, and both factors are non-negative in
 * 0..π. The result is therefore at most 0 for inputs in that range.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System;

namespace EvolutionaryComputing.Functions
{
    public class MichalewiczFunc : IFunction, ISelectedFunction
    {
        public string LatexFormula { get => "- x_{1} + 2 x_{2} + \\left(x_{1} - x_{2}\\right)^{2} + \\sin\\left(x_{1} + x_{2}\\right) + 1 "; }
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Michalewicz";
        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = System.Math.PI;
        public string Source => "https://testfunctions.example/michal.html";

        private double _scalingKoef;
        public MichalewiczFunc()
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
            // m sets the exponent 2m = 20, which flattens each term everywhere except near the
            // peaks of the inner sine.
            double m = 10.0;
            var vec = input.Values;
            int n = vec.Length;
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                // Example: i = 0 and x = π/2 give sin(π/2) = 1 and sin(π/4)^20 = 0.5^10 ≈ 0.00098,
                // so the sum drops by about 0.00098.
                var temp = System.Math.Sin(vec[i]) * System.Math.Pow(System.Math.Sin(((i + 1) * vec[i] * vec[i]) / System.Math.PI), 2 * m);
                sum -= temp;
            }

            return sum;
        }

    }
}
