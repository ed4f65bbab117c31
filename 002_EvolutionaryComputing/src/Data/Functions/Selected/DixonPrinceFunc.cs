/*
 * Computes the Dixon–Price value for minimization: (x_1 - 1)^2 plus weighted squared differences
 * between twice each squared coordinate and the coordinate before it. Evaluate checks the shared
 * Settings.DoScaling each time and may first map the input with the constructor's coefficient.
 * EvaluateStatic then does the arithmetic on the resulting values.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Functions.Selected
{
    public class DixonPrinceFunc : IEvoFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
        public string Name { get; } = "DixonPrince";
        public double FuncMin { get; } = -10;
        public double FuncMax { get; } = 10;
        public string LatexFormula { get; } = @"(x_i - 1)^2 + \sum_{i=2}^n i(2x_i^2 - x_{i-1})^2 ";
        public string Source { get; } = "https://testfunctions.example/dixonpr.html";
        public int FunctionIndex { get; } = 11;

        private double _scalingKoef;

        public DixonPrinceFunc()
        {
            _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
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

        public double MapToFunctionBounds(double value)
        {
            return EvolutionaryComputing.Utils.ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
        }

        public static double EvaluateStatic(IVectorXD input)
        {
            double[] x = input.Values;
            // The first coordinate is read unconditionally, so an empty vector throws instead of
            // returning a value.
            double firstTerm = (x[0] - 1);
            double secondTerm = 0;

            for (int i = 1; i < x.Length; i++)
            {
                double temp = 2*x[i]*x[i] - x[i-1];
                // The loop index is zero-based, so i + 1 gives the one-based weight; the second
                // coordinate is weighted 2.
                secondTerm += (i + 1) * temp * temp;           
            }
            // For x = (1, 1/√2), firstTerm is 0 and temp is 2 * 0.5 - 1 = 0, so the result is 0. A
            // single coordinate skips the loop and yields only (x_1 - 1)^2.
            return firstTerm*firstTerm + secondTerm;
        }
    }
}
