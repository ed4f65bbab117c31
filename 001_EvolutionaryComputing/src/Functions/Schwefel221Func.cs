/*
 * Scores a candidate vector for minimization by its largest absolute component value, with bounds
 * from ProgramConfiguration. Evaluate applies no scaling and does not read tempVectorForScaling.
 */
using EvolutionaryComputing.Utils;
using System;
using System.Linq;

namespace EvolutionaryComputing.Functions
{
    public class Schwefel221Func : IFunction
    {
        /// <summary>
        /// GetScalingKoef of the bounds when DoScaling is on, otherwise 1. Only MapToFunctionBounds
        /// reads it.
        /// </summary>
        private double _scalingKoef;

        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "Schwefel221";
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = ""; 
        public string Source { get; } = "Vlastní invence";

        public Schwefel221Func()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(Data.VectorXD input, Data.VectorXD tempVectorForScaling)
        {
            
            // For example, (-3, 2) gives 3. The minimum 0 is reached only at the all-zero vector,
            // and an empty vector makes Max throw.
            return input.Values.Max((x => Math.Abs(x)));
        }
    }
}
