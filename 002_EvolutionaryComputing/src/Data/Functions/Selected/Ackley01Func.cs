/*
 * Evaluates the Ackley function on the domain -35 to 35. When Settings.DoScaling is set, Evaluate
 * first maps the input into these bounds with Settings.MapToFunctionBounds, writing into the
 * caller's temporary vector, and then evaluates the mapped vector. Otherwise it evaluates the
 * input as given. _scalingKoef, computed once in the constructor, drives both that mapping and
 * MapToFunctionBounds.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    public class Ackley01Func : IFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "Ackley01";

        public double FuncMin { get; } = -35;
        public double FuncMax { get; } = 35;

        public int Size = 20;
        public int GridSteps = 4;
        public int FontSize = 4;
        public int Angle = 1;

        public string LatexFormula { get; } = @"-20 \cdot e^{-0.2 \sqrt{\frac{1}{n} \sum_{i=1}^n x_i^2}} - e^{\frac{1}{n} \sum_{i=1}^n \cos(2 \pi x_i)} + 20 + e";

        public string Source { get; } = "https://testfunctions.example/ackley.html";

        private double _scalingKoef;

        public Ackley01Func()
        {
            _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
        {
            if (Settings.DoScaling)
            {
                var vector = Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling);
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
            var n = input.Values.Length;
            var sum1 = input.Values.Sum(x => (x * x));
            var sum2 = input.Values.Sum(x => Math.Cos(2 * Math.PI * x));

            // At the origin sum1 = 0 and sum2 = n, giving -20 - e + 20 + e = 0. An empty vector
            // makes both averages 0/0, so the result is NaN.
            return -20 * Math.Exp(-0.2 * Math.Sqrt(sum1 / n)) - Math.Exp(sum2 / n) + 20 + Math.Exp(1);
        }
    }
}
