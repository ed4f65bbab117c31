namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Expanded Schaffer F6 (CEC 2017 basic function).
    /// </summary>
    public class ExpandedSchafferF6Func
    {
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 1.0, shift, rotate);

            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            double result = 0;

            // Each coordinate is paired with the next one, and the last wraps around to the first.
            for (int i = 0; i < nx; i++)
            {
                double a = _yArray[i + _yStartOffset];
                double b = _yArray[(i + 1) % nx + _yStartOffset];
                double squares = a * a + b * b;
                double sin = Math.Sin(Math.Sqrt(squares));
                double denominator = 1.0 + 0.001 * squares;
                result += 0.5 + (sin * sin - 0.5) / (denominator * denominator);
            }

            return result;
        }
    }
}
