/*
 * Multiplies CsendesFunc's value by the sine of the coordinate sum, as a minimization objective on
 * -1 to 1. The computation is the same as CsendesSinFunc's, which uses the wider -10 to 10 range.
 * Evaluate maps the input through the program-wide scaling when it is on.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class CsendesExpFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string   Name { get; } = "CsendesExp";
        public double FuncMin { get; } = -1;
        public double FuncMax { get; } = 1;

        public int    Size = 5;
        public int    GridSteps = 4;
        public int    FontSize = 4;
        public int    Angle    = 4;

        public string LatexFormula { get; } = "";
        public string Source { get; } = "Vlastní invence";

        private double _scalingKoef;

        public CsendesExpFunc()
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
            double coordinateSum = input.Values.Sum(x => x);
            // Csendes is non-negative, so the sign follows sin of the sum. For x=(0.5,0.5),
            // 0.0909·sin(1) ≈ 0.0765. For x=(0.5,-0.5) the sum is 0, so the result is 0.
            return CsendesFunc.EvaluateStatic(input) * Math.Sin(coordinateSum);
        }
    }
}
