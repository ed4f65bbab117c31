namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Bent Cigar (CEC 2017 basic function).
    /// </summary>
    public class BentCigarFunc
    {
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 1.0, shift, rotate);

            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            // The first coordinate counts once, every other one a million times.
            double result = _yArray[_yStartOffset] * _yArray[_yStartOffset];

            for (int i = 1; i < nx; i++)
            {
                double x = _yArray[i + _yStartOffset];
                result += 1e6 * x * x;
            }

            return result;
        }
    }
}
