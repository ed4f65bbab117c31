/*
 * Multiplies the Csendes sum by the sine of the coordinate sum, giving a minimization target that,
 * unlike plain Csendes, can be negative. Each Evaluate overload checks Settings.DoScaling and,
 * when it is set, maps the input with the coefficient taken at construction. It then calls
 * EvaluateStatic, which delegates the Csendes factor to CsendesFunc.EvaluateStatic.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    /// <summary>
    /// https://www.mathworks.com/matlabcentral/fileexchange/67090-csendes-test-function
    /// </summary>
    public class CsendesSinFunc : IEvoFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "CsendesSin";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public int Size = 5;
        public int GridSteps = 4;
        public int FontSize = 4;
        public int Angle = 4;
        public string LatexFormula { get; } = @"Csendes \cdot \sin\left( \sum_{i=1}^n x_i \right)";
        public string Source { get; } = "Vlastní invence";
        public int FunctionIndex { get; } = 8;

        private double _scalingKoef;

        public CsendesSinFunc()
        {
            // The coefficient is taken once from this class's bounds of -10 and 10; it is 1 when
            // scaling is off.
            _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
        }

        public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
        {
            if (Settings.DoScaling)
            {
                return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            else
                return EvaluateStatic(input);
        }

        /// <summary>
        /// ICEC2013 interface implementation
        /// </summary>
        public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
        {
            if (Settings.DoScaling)
            {
                return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
            }
            else
                return EvaluateStatic(input);
        }

        public static double EvaluateStatic(IVectorXD input)
        {
            double sumX = input.Values.Sum(x => x);
            // Both factors see the same, possibly already mapped, vector. For x = (1) the value is
            // (2 + sin 1) * sin 1 ≈ 2.84 * 0.84 ≈ 2.39. For x = (1, -1) it is 4 * sin 0 = 0, so
            // any point whose coordinates sum to a multiple of π scores 0.
            return CsendesFunc.EvaluateStatic(input) * Math.Sin(sumX);
        }
    }
}
