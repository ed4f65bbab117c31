/*
 * Scores a candidate vector for minimization by the largest per-component value of |x| + sin x +
 * 2x, with bounds from ProgramConfiguration and no scaling inside Evaluate.
 */
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class Schwefel221SinFunc : IFunction
    {
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Schwefel221Sin";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public Schwefel221SinFunc()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {

            // For x < 0 the |x| + 2x part reduces to x, and for x ≥ 0 it is 3x, so negative
            // components score lower. For example, x = -1 gives -1 + sin(-1) ≈ -1.84. Max throws
            // on an empty vector.
            return input.Values.Max((x => Math.Abs(x) + Math.Sin(x)+ x * 2));
        }
    }

    
}
