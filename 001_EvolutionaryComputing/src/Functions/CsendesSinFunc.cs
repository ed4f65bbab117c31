/*
 * Multiplies CsendesFunc's value by the sine of the coordinate sum, as a minimization objective on
 * -10 to 10. Evaluate maps the input through the program-wide scaling when it is on, using a
 * coefficient fixed in the constructor. Otherwise it evaluates the input directly.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Functions
{
    public class CsendesSinFunc : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "CsendesSin";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;

        public int    Size     = 5;
        public int    GridSteps = 4;
        public int    FontSize = 4;
        public int    Angle    = 4;

        public string LatexFormula { get; } = @"Csendes \cdot \sin\left( \sum_{i=1}^n x_i \right)";
        public string Source { get; } = "Vlastní invence";
        private double _scalingKoef;

        public CsendesSinFunc()
        {
            // The coefficient is 1 when scaling is off.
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
            // The coordinate sum is fed to Math.Sin.
            double coordinateSum = input.Values.Sum(x => x);
            // Csendes is never negative, so the sign comes from the sine. For x=(-0.5,-0.5),
            // 0.0909·sin(-1) ≈ -0.0765. At the range edge a single coordinate of 10 already gives
            // x⁶ = 10⁶ before the (2 + sin) factor.
            return CsendesFunc.EvaluateStatic(input) * Math.Sin(coordinateSum);
        }
    }
}
