/*
 * Evaluates the Alpine01 sum of |x_i·sin(x_i) + 0.1·x_i| on the domain -10 to 10. When
 * Settings.DoScaling is set, Evaluate maps the input into those bounds through
 * Settings.MapToFunctionBounds and the caller's temporary vector. Otherwise it evaluates the input
 * unchanged. _scalingKoef is fixed once in the constructor and is also used by
 * MapToFunctionBounds.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    public class Alpine01Func : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "Alpine01";

        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;

        public int Size = 20;
        public int GridSteps = 4;
        public int FontSize = 4;
        public int Angle = 4;

        public string LatexFormula { get; } = @"\sum_{i=1}^{n} \lvert {x_i \sin \left( x_i\right) + 0.1 x_i} \rvert ";

        public string Source { get; } = "https://benchmarks.example/functions";

        private double _scalingKoef;

        public Alpine01Func()
        {
            _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(IVectorXD input, VectorXD tempVector)
        {
            if (Settings.DoScaling)
            {
                var vector = Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVector);
                return EvaluateStatic(vector);
            }
            else
                return EvaluateStatic(input);
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(IVectorXD input)
        {
            // Every term is non-negative, so the smallest result is 0, reached at the origin; an
            // empty vector also gives 0. Example: x = π gives about |0 + 0.1π| ≈ 0.314.
            return input.Values.Sum(x => Math.Abs(x * Math.Sin(x) + 0.1 * x));
        }
    }
}
