/*
 * Scores a candidate vector for minimization by summing -x sin(sqrt|x|) sin x + 2x over its
 * components, with bounds from ProgramConfiguration and no scaling inside Evaluate.
 */
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class SchwefelSinFunc : IFunction
    {
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "SchwefelSin";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public SchwefelSinFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {
            // The 2x term adds a linear slope to each component. A component of 0 contributes 0,
            // and an empty vector sums to 0. Abs keeps Sqrt from receiving a negative value, which
            // would give NaN.
            return input.Values.Sum((x => (-x * Math.Sin(Math.Sqrt(Math.Abs(x))) * Math.Sin(x) )+ x * 2 ));
        }
    }
}
