using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.Functions
{
    public class Alpine01Func : IFunction, ISelectedFunction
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
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVector)
        {
            if (ProgramConfiguration.DoScaling)
            {
                var vector = ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVector);
                return EvaluateStatic(vector);
            }
            else
                return EvaluateStatic(input);
        }

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            // Each term is zero at x = 0, so the zero vector gives 0.
            return input.Values.Sum(x => Math.Abs(x * Math.Sin(x) + 0.1 * x));
        }
    }
}
