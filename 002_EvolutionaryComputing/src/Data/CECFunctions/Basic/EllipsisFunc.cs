namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// High conditioned elliptic (CEC 2017 basic function).
    /// </summary>
    public class EllipsisFunc
    {
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 1.0, shift, rotate);

            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            // The weights grow from 1 to 10^6 across the coordinates; a single coordinate gets 1.
            int steps = Math.Max(nx - 1, 1);
            double result = 0;

            for (int i = 0; i < nx; i++)
            {
                double x = _yArray[i + _yStartOffset];
                result += Math.Pow(10.0, 6.0 * i / steps) * x * x;
            }

            return result;
        }
    }
}
