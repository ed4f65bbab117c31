/*
 * Shifts and rotates the input through Transformations.SrFunc into y, then computes Ackley from
 * the mean square and the mean of cos(2πx) over the nx coordinates.
 */
namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Ackley (CEC 2017 basic function).
    /// </summary>
    public class AckleyFunc
    {
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 1.0, shift, rotate);

            double[] _yArray = y.Values;
            // y is indexed at the input's StartOffset, not at its own.
            int _yStartOffset = input.StartOffset;

            double sum1 = 0;
            double sum2 = 0;

            // nx must be at least 1; with 0 both means are 0/0.
            for (int i = 0; i < nx; i++)
            {
                double x = _yArray[i + _yStartOffset];
                sum1 += x * x;
                sum2 += Math.Cos(2.0 * Math.PI * x);
            }

            // At the origin both exponentials are 1 and e, so the value is 0.
            return Math.E - 20.0 * Math.Exp(-0.2 * Math.Sqrt(sum1 / nx)) - Math.Exp(sum2 / nx) + 20.0;
        }
    }
}
