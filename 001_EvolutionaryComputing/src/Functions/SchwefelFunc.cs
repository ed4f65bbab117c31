/*
 * Scores a candidate vector for minimization as the negated sum of 10x sin(sqrt|10x|) over its
 * components. Evaluate scores the input as given. FuncMin and FuncMax of -100 and 100 feed only
 * the scaling factor and MapToFunctionBounds.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SchwefelFunc : IFunction, ISelectedFunction
    {
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Schwefel";
        public double FuncMin { get; } = -100;
        public double FuncMax { get; } = 100;
        public string LatexFormula { get; } = "-\\sum_{i=1}^{n} x_i \\sin\\left(\\sqrt{{ | x_i |}}\\right)";
        public string Source { get; } = "http://deap.gel.ulaval.ca/doc/0.8/api/benchmarks.html#deap.benchmarks.schwefel";

        public SchwefelFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            // Each component is multiplied by 10 before the term is computed. For example, x = 0.1
            // gives 1 · sin(1) ≈ 0.841, negated to -0.841. Abs keeps Sqrt off negative arguments.
            return - input.Values.Sum((x => x * 10 * Math.Sin(Math.Sqrt(Math.Abs(x * 10)))));
        }
    }
}
