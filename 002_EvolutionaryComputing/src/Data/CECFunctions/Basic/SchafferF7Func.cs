namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Schaffer F7 (CEC 2017 basic function).
    /// </summary>
    public class SchafferF7Func
    {
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 1.0, shift, rotate);

            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            double sum = 0;

            for (int i = 0; i < nx - 1; i++)
            {
                double a = _yArray[i + _yStartOffset];
                double b = _yArray[i + 1 + _yStartOffset];
                double s = Math.Sqrt(a * a + b * b);
                double sin = Math.Sin(50.0 * Math.Pow(s, 0.2));
                sum += Math.Sqrt(s) + Math.Sqrt(s) * sin * sin;
            }

            // The mean over the nx - 1 pairs, squared; a single coordinate has no pair and gives 0.
            double mean = sum / Math.Max(nx - 1, 1);
            return mean * mean;
        }
    }
}
