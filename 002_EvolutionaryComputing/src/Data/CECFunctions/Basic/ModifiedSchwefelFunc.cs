/*
 * Shifts the input, scales it by 10 and optionally rotates it into y, then sums the Schwefel term
 * of each coordinate moved by 420.97. Coordinates outside [-500, 500] are folded back and
 * penalized, and a per-coordinate constant is added at the end.
 */
namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Modified Schwefel (CEC 2017 basic function).
    /// </summary>
    public class ModifiedSchwefelFunc
    {
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            // The scale 10 maps the search range of 100 onto Schwefel's 1000.
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 1000.0 / 100.0, shift, rotate);

            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            double result = 0;

            for (int i = 0; i < nx; i++)
            {
                // Moving by 420.97 puts Schwefel's optimum at the origin.
                double z = _yArray[i + _yStartOffset] + 4.209687462275036e+002;

                // Outside [-500, 500] the value is folded back into the range and a quadratic
                // penalty is added.
                if (z > 500)
                {
                    // For z = 620: 620 % 500 = 120, folded = 380, and the penalty is (120 / 100)²
                    // / nx = 1.44 / nx.
                    double folded = 500.0 - z % 500.0;
                    result -= folded * Math.Sin(Math.Pow(folded, 0.5));
                    double penalty = (z - 500.0) / 100.0;
                    result += penalty * penalty / nx;
                }
                else if (z < -500)
                {
                    // For z = -620 the folded value is -380 and the sine takes √380.
                    double folded = -500.0 + Math.Abs(z) % 500.0;
                    result -= folded * Math.Sin(Math.Pow(500.0 - Math.Abs(z) % 500.0, 0.5));
                    double penalty = (z + 500.0) / 100.0;
                    result += penalty * penalty / nx;
                }
                else
                {
                    result -= z * Math.Sin(Math.Pow(Math.Abs(z), 0.5));
                }
            }

            // Adding 418.98 per coordinate offsets the Schwefel minimum, so the optimum gives
            // about 0.
            return result + 4.189828872724338e+002 * nx;
        }
    }
}
