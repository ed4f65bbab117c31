/*
 * Evaluates the Alpine02 product of sqrt(x_i)·sin(x_i) over the domain 0 to 10. When
 * ProgramConfiguration.DoScaling is on, Evaluate first maps the input into these bounds with
 * ProgramConfiguration.MapToFunctionBounds, passing along the caller's temporary vector, and then
 * evaluates the mapped vector. Otherwise it evaluates the input directly. _scalingKoef is computed
 * once in the constructor from FuncMin and FuncMax and is used by both mapping paths.
 */
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.Functions
{
    public class Alpine02Func : IFunction, ISelectedFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "Alpine02";

        public double FuncMin { get; } = 0;
        public double FuncMax { get; } = 10;

        public int Size = 20;
        public int GridSteps = 4;
        public int FontSize = 4;
        public int Angle = 1;

        public string LatexFormula { get; } = @"\prod_{i=1}^{n} \sqrt{x_i} \sin(x_i)";

        public string Source { get; } = "https://benchmarks.example/functions";

        private double _scalingKoef;

        public Alpine02Func()
        {
            _scalingKoef = ProgramConfiguration.DoScaling ? ProgramConfiguration.GetScalingKoef(FuncMin, FuncMax) : 1;
        }

        public double Evaluate(VectorXD input, VectorXD tempVectorForScaling)
        {
            if (ProgramConfiguration.DoScaling)
            {
                return EvaluateStatic(ProgramConfiguration.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
            }
            else
                return EvaluateStatic(input);
        }

        /// <summary>
        /// Maps a single value with the same coefficient and FuncMin that Evaluate uses for whole
        /// vectors.
        /// </summary>
        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, ProgramConfiguration.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(VectorXD input)
        {
            // Starting at 1 makes an empty vector return 1, and any coordinate at 0 makes the
            // whole product 0.
            double result = 1.0;

            double[] parameters = input.Values;

            for (int i = 0; i < parameters.Length; i++)
            {
                // Inputs below 0, outside the bounds, give NaN from the square root.
                result = result * Math.Sqrt(parameters[i]) * Math.Sin(parameters[i]);
            }

            return result;
        }
    }
}
