/*
 * Implements the Rastrigin benchmark for minimization over -5.12..5.12, with optional mapping into
 * the bounds before EvaluateStatic scores the vector. EvaluateRastrigin is a separate two-variable
 * form that gives the same value as EvaluateStatic on (x, y).
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class RastriginFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Rastrigin";

        public double FuncMin { get; } = -5.12;
        public double FuncMax { get; } = 5.12;
        public string LatexFormula { get; } = "10d +\\sum_{i=1}^n\\left( x_i^2 - 10 \\cos\\left(2\\pi x_i \\right) \\right)";
        public string Source => "https://testfunctions.example/rastr.html";

        private double _scalingKoef;

        public RastriginFunc()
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
            // Adding 10 per coordinate produces the 10d term of the formula. At x = 0 a term is 0
            // - 10 + 10 = 0, and at x = 0.5 it is 0.25 + 10 + 10 = 20.25. The cosine part is
            // largest at half-integer values.
            return input.Values.Sum(x => x * x - 10d * System.Math.Cos(2 * System.Math.PI * x) + 10d);
        }

        public double EvaluateRastrigin(double x, double y)
        {
            double sum = 0;
            var a = x * x - 10d * System.Math.Cos(2 * System.Math.PI * x) + 10d;
            sum += a;
            a = y * y - 10d * System.Math.Cos(2 * System.Math.PI * y) + 10d;
            sum += a;

            return sum;
        }
    }
}
