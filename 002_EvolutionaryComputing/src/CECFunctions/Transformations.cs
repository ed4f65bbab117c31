/*
 * Implements the input transformations used by benchmark test functions: a shift by an offset
 * vector, scaling, rotation by a row-major matrix, an asymmetric power map, an oscillation map,
 * and a distance-weighted blend of component results. SrFunc chains shift, then scale, then
 * rotate, and routes through a scratch vector when rotation is on, because rotation cannot
 * overwrite its own input. Most methods index both source and destination with the source's
 * StartOffset, so these vectors must share one layout. A flag counts as on only when it equals
 * exactly 1.
 */
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing.CECFunctions
{
    public class Transformations
    {
        /// <summary>
        /// Writes the transformed first nx coordinates of src into dst; tmp is written only when
        /// rotate is 1 and must then be a different vector from dst. Example with nx 2: x (3,5), Os
        /// (1,1), shRate 0.5 and Mr rows (0,1),(1,0) give tmp (2,4), then (1,2), and finally dst
        /// (2,1).
        /// </summary>
        public static void SrFunc(IVectorXD src, VectorXD dst, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, double shRate, int shift, int rotate)  
        {
            int startOffset = src.StartOffset;
            double[] tmpArray = tmp.Values;
            // RotateFunc takes its offset from tmp, so tmp must carry src's offset or the rotation
            // would read a different window than the one the shift filled.
            tmp.StartOffset = startOffset;

            if (shift == 1)
            {
                if (rotate == 1)
                {
                    ShiftFunc(src, tmp, nx, Os);//*y=x-o*/
                    for (int i = 0; i < nx; i++)
                    {
                        tmpArray[i + startOffset] = tmpArray[i + startOffset] * shRate;
                    }
                    RotateFunc(tmp, dst, nx, Mr);
                }
                else
                {
                    // Without rotation the shifted values go straight into dst and are scaled
                    // there, so tmp stays untouched.
                    ShiftFunc(src, dst, nx, Os);
                    double[] dstArray = dst.Values;
                    for (int i = 0; i < nx; i++)
                    {
                        dstArray[i + startOffset] = dstArray[i + startOffset] * shRate;
                    }
                }
            }
            else
            {
                double[] srcArray = src.Values;

                if (rotate == 1)
                {
                    for (int i = 0; i < nx; i++)
                    {
                        tmpArray[i + startOffset] = srcArray[i + startOffset] * shRate;
                    }
                    RotateFunc(tmp, dst, nx, Mr);
                }
                else
                {
                    double[] dstArray = dst.Values;
                    for (int i = 0; i < nx; i++)
                    {
                        dstArray[i + startOffset] = srcArray[i + startOffset] * shRate;
                    }
                }
            }
        }


        /// <summary>
        /// Computes dst = src - Os over nx coordinates; src and dst use src's offset while Os uses
        /// its own, so a shift vector can sit anywhere in a larger array.
        /// </summary>
        public static void ShiftFunc(IVectorXD src, VectorXD dst, int nx, VectorXD Os)//*y=x-o*/
        {
            var srcValues = src.Values;
            var dstValues = dst.Values;
            var osValues = Os.Values;

            int startOffset = src.StartOffset;

            for (int i = 0; i < nx; i++)
            {
                dstValues[i + startOffset] = srcValues[i + startOffset] - osValues[i + Os.StartOffset];
            }
        }

        public static void Shift(Double[] a, Double[] b, Double[] dst)
        { 
            for (int i = 0; i < dst.Length; i++)
            {
                dst[i] = a[i] + b[i];
            }
        }

        public static void RotateSafeFunc(IVectorXD src, VectorXD dst, int nx, Matrix Mr)
        {
            //*keep for safety, as we may do not want to change x*/
            //*y=Mx, where M=Mr, not the transpose of Mr.*/
            double[] dstArray = dst.Values;
            double[] srcArray = src.Values;
            double[] MrArray = Mr.Values;
            int startOffset = src.StartOffset;

            // Row i of Mr starts i*nx entries past Mr.StartOffset, so Mr must hold nx*nx values
            // from there.
            for (int i = 0; i < nx; i++)
            {
                dstArray[i + startOffset] = 0;

                for (int j = 0; j < nx; j++)
                {
                    dstArray[i + startOffset] = dstArray[i + startOffset] + srcArray[j + startOffset] * MrArray[i * nx + j + Mr.StartOffset];
                }
            }
        }

        /// <summary>
        /// dst[i] is zeroed and then accumulates row i of Mr times src, so dst must not be src, or
        /// later rows would read coordinates that are already overwritten.
        /// </summary>
        public static void RotateFunc(IVectorXD src, VectorXD dst, int nx, Matrix Mr)
        {
            double[] dstArray = dst.Values; 
            double[] srcArray = src.Values;
            double[] MrArray = Mr.Values;

            int startOffset = src.StartOffset;

            for (int i = 0; i < nx; i++)
            {
                dstArray[i + startOffset] = 0;

                for (int j = 0; j < nx; j++)
                {
                    dstArray[i + startOffset] = dstArray[i + startOffset] + srcArray[j + startOffset] * MrArray[i * nx + j  + Mr.StartOffset];
                } 
            }
        }

        public static void RotateUnsafeFunc(double[] src, int startOffset, double[] dst, int nx, double[] Mr, int mrStartOffset)
        {
     
            /*keep for safety, as we may do not want to change x*/
            /*y=Mx, where M=Mr, not the transpose of Mr.*/

            for (int i = 0; i < nx; i++)
            {
                dst[i + startOffset] = 0;

                for (int j = 0; j < nx; j++)
                {
                    dst[i + startOffset] = dst[i + startOffset] + src[j + startOffset] * Mr[i * nx + j + mrStartOffset];
                }
            }
        }

        /// <summary>
        /// For each positive x at index i, writes x raised to 1 + beta*i/(nx-1)*sqrt(x), so the
        /// exponent grows along the index; non-positive coordinates are not written, and dst keeps
        /// its earlier value there. Example: beta 0.5, nx 3 and x 4 at index 2 give 4^(1+0.5*1*2) =
        /// 16.
        /// </summary>
        public static void Asyfunc(IVectorXD src, VectorXD dst, int nx, double beta)
        {
            var srcValues = src.Values;
            var dstValues = dst.Values;

            int startOffset = src.StartOffset;

            for (int i = 0; i < nx; i++)
            {
                if (srcValues[i + startOffset] > 0)
                {
                    dstValues[i + startOffset] = Math.Pow(srcValues[i + startOffset], 1 + beta * i / (nx - 1) * Math.Pow(srcValues[i + startOffset], 0.5));
                }
            }

        }

        /// <summary>
        /// Only the first and last coordinates change, and inner ones are copied. For those two,
        /// with xx = ln|x|, the output is sign(x)*exp(xx + 0.049*(sin(c1*xx) + sin(c2*xx))), which
        /// keeps the sign and rough size but adds a small ripple.
        /// </summary>
        public static void Oszfunc(VectorXD src, VectorXD dst, int nx)
        { 
            var srcValues = src.Values;
            var dstValues = dst.Values;

            int startOffset = src.StartOffset;

            int i;
            int sign;
            double c1, c2;
            double x;

            double xx = 0;

            for (i = 0; i < nx; i++)
            {
                x = srcValues[i + startOffset];

                if (i == 0 || i == nx - 1)
                {
                    // For x of zero, xx is not updated, but sign becomes 0, so the output is 0
                    // either way.
                    if (x != 0)
                        xx = Math.Log(Math.Abs(x)); 
                    if (x > 0)
                    {
                        c1 = 10; 
                        c2 = 7.9;
                    }
                    else
                    {
                        c1 = 5.5;
                        c2 = 3.1;
                    }

                    if (x > 0) sign = 1;
                    else if (x == 0) sign = 0;
                    else sign = -1;

                    dstValues[i + startOffset] = sign * Math.Exp(xx + 0.049 * (Math.Sin(c1 * xx) + Math.Sin(c2 * xx)));
                }
                else
                    dstValues[i + startOffset] = x;
            }
        }

        /// <summary>
        /// Each fit[i] first gets bias[i] added in place; then w[i] becomes
        /// (1/d)*exp(-d^2/(2*nx*delta[i]^2)), where d is the distance from src to block i of Os
        /// (starting at i*nx). The result is the w-weighted mean of fit. Example: weights 3 and 1
        /// with fits 100 and 200 give 0.75*100 + 0.25*200 = 125.
        /// </summary>
        public static double CfCal(IVectorXD src, int nx, VectorXD Os, double[] delta, double[] bias, double[] fit, double[] w, int cf_num)
        {
            var srcValues = src.Values;
            int startOffset = src.StartOffset;

            var osValues = Os.Values;
            int osOffset = Os.StartOffset;

            int i, j;
            double maxWeight;
            double weightSum = 0.0, res = 0.0;

            maxWeight = 0.0;
            for (i = 0; i < cf_num; i++)
            {
                fit[i] += bias[i];
                w[i] = 0.0;
                for (j = 0; j < nx; j++)
                {
                    w[i] += Math.Pow(srcValues[j + startOffset] - osValues[i * nx + j + osOffset], 2.0);
                }

                // A point lying exactly on a component's shift gets the largest double as its
                // weight, so that component dominates the blend.
                if (w[i] != 0)
                    w[i] = Math.Pow(1.0 / w[i], 0.5) * Math.Exp(-w[i] / 2.0 / nx / Math.Pow(delta[i], 2.0));
                else
                    w[i] = double.MaxValue;

                if (w[i] > maxWeight)
                    maxWeight = w[i];
            }

            for (i = 0; i < cf_num; i++)
            {
                weightSum += w[i];
            }

            // If every weight underflowed to zero, all components get weight 1, which turns the
            // result into the plain mean of fit and avoids dividing by zero.
            if (maxWeight == 0.0)
            {
                for (i = 0; i < cf_num; i++)
                    w[i] = 1.0;
                weightSum = cf_num;
            }

            for (i = 0; i < cf_num; i++)
            {
                res += w[i] / weightSum * fit[i];
            }

            return res;
        }
    }
}
