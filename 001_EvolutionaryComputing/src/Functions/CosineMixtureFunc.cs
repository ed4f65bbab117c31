/*
 * Computes -0.1 times the sum of cos(5πx) minus the sum of squares, as a minimization objective.
 * Its bounds are copied from the program-wide bounding range. Evaluate works on the input as
 * given, without reading the scaling flag or the second vector.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class CosineMixtureFunc : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "CosineMixture";
        /// <summary>
        /// Both bounds are read from ProgramConfiguration when the instance is created.
        /// </summary>
        public double FuncMin { get; } = ProgramConfiguration.BoundingMin;
        public double FuncMax { get; } = ProgramConfiguration.BoundingMax;
        public string LatexFormula { get; } = @"-0.1 \sum_{i=1}^n \cos(5 \pi x_i) - \sum_{i=1}^n x_i^2 ";
        public string Source { get; } = "Vlastní invence";
        private double _scalingKoef;

        public CosineMixtureFunc()
        {
            // The coefficient is 1 when scaling is off. Here it is used only by
            // MapToFunctionBounds.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            int dimension = input.Values.Length;

            double sumOfSquares = input.Values.Sum(x => x * x);

            double cosineSum = input.Values.Sum(x => Math.Cos(5 * Math.PI * x));

            // For x=(0) this gives -0.1·1 - 0 = -0.1. For x=(0.2), cos(π) = -1 gives 0.1 - 0.04 =
            // 0.06.
            return -0.1 * cosineSum - sumOfSquares;
        }
    }
}
