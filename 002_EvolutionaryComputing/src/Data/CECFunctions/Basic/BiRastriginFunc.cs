namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Lunacek bi-Rastrigin (CEC 2017 basic function).
    /// </summary>
    public class BiRastriginFunc
    {
        /// <summary>
        /// tmp takes the sign-adjusted point and tmp2 that point moved by mu0; both are used at the
        /// input's offset, like y.
        /// </summary>
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, VectorXD tmp2, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            double mu0 = 2.5;
            double d = 1.0;
            double s = 1.0 - 1.0 / (2.0 * Math.Pow(nx + 20.0, 0.5) - 8.2);
            double mu1 = -Math.Pow((mu0 * mu0 - d) / s, 0.5);

            // Shift and scale only; the rotation applies to the cosine term alone, further below.
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 10.0 / 100.0, shift, 0);

            int startOffset = input.StartOffset;
            double[] yArray = y.Values;
            double[] zArray = tmp.Values;
            double[] tmpxArray = tmp2.Values;

            double sum1 = 0;
            double sum2 = 0;

            for (int i = 0; i < nx; i++)
            {
                // Each coordinate takes the sign of the shift vector there, as CEC 2017 defines it.
                double z = 2.0 * yArray[i + startOffset];
                if (Os.Values[i + Os.StartOffset] < 0.0)
                {
                    z = -z;
                }

                zArray[i + startOffset] = z;
                tmpxArray[i + startOffset] = z + mu0;

                double t = tmpxArray[i + startOffset] - mu0;
                sum1 += t * t;
                t = tmpxArray[i + startOffset] - mu1;
                sum2 += t * t;
            }

            sum2 = sum2 * s + d * nx;

            double[] cosArray = zArray;
            if (rotate == 1)
            {
                tmp.StartOffset = startOffset;
                Transformations.RotateFunc(tmp, y, nx, Mr);
                cosArray = yArray;
            }

            double cosSum = 0;
            for (int i = 0; i < nx; i++)
            {
                cosSum += Math.Cos(2.0 * Math.PI * cosArray[i + startOffset]);
            }

            return Math.Min(sum1, sum2) + 10.0 * (nx - cosSum);
        }
    }
}
