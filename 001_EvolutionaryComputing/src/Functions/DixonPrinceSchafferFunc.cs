/*
 * Combines the 0.4th power of DixonPrinceFunc's value, divided by 10, with SchafferFunc's value,
 * as a minimization objective on -10 to 10. Evaluate maps the input through the program-wide
 * scaling when it is on, and otherwise evaluates it directly.
 */
using System;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class DixonPrinceSchafferFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "DixonPrinceSchaffer";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = "\\frac{DixonPrince^{0.4}}{10} + Schaffer";
        public string Source { get; } = "Vlastní invence";
        private double _scalingKoef;

        public DixonPrinceSchafferFunc()
        {
            // The coefficient is 1 when scaling is off, and is fixed at construction.
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            else return EvaluateStatic(input);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            // Dixon-Price is never negative, so the fractional power stays real. The 0.4 power
            // flattens large values: 100 becomes 100^0.4 ≈ 6.31, which contributes 0.631 here.
            return Math.Pow(DixonPrinceFunc.EvaluateStatic(input), 0.4) / 10 + SchafferFunc.EvaluateStatic(input) * 1;
        }
    }
}
