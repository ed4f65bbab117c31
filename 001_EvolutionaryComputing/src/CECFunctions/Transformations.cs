/*
 * Moves a candidate vector before it is evaluated. When sFlag is 1, SrFunc subtracts the offset
 * Os. It always multiplies by shRate. When rFlag is 1, it then multiplies by the nx×nx matrix Mr,
 * stored row by row. Any flag value other than 1 skips that step.
 */
namespace EvolutionaryComputing.CECFunctions
{
    public class Transformations
    {
        public static void SrFunc(double[] x, double[] srX, int nx, double[] Os, double[] Mr, double shRate, int sFlag, int rFlag)
        {
            // Scratch buffer, so the rotation reads from an array other than srX. RotateFunc
            // clears each output slot before summing into it, so passing the same array as input
            // and output would overwrite values that later rows still need.
            var y = new double[nx];

            if (sFlag == 1)
            {
                if (rFlag == 1)
                {
                    // Example: x = [3, 5], Os = [1, 1] and shRate 0.5 give y = [1, 2] before
                    // rotation.
                    ShiftFunc(x, y, nx, Os);
                    for (int i = 0; i < nx; i++)
                    {
                        y[i] = y[i] * shRate;
                    }

                    RotateFunc(y, srX, nx, Mr);
                }
                else
                {
                    ShiftFunc(x, srX, nx, Os);
                    for (int i = 0; i < nx; i++)
                    {
                        srX[i] = srX[i] * shRate;
                    }
                }
                return;
            }

            if (rFlag == 1)
            {
                for (int i = 0; i < nx; i++)
                {
                    y[i] = x[i] * shRate;
                }

                RotateFunc(y, srX, nx, Mr);
            }
            else
            {
                for (int i = 0; i < nx; i++)
                {
                    srX[i] = x[i] * shRate;
                }
            }
        }

        public static void ShiftFunc(double[] x, double[] xShift, int nx, double[] Os)
        {
            for (int i = 0; i < nx; i++)
            {
                xShift[i] = x[i] - Os[i];
            }
        }

        public static void RotateFunc(double[] x, double[] xRot, int nx, double[] Mr)
        {
            for (var i = 0; i < nx; i++)
            {
                // Row i of Mr starts at index i*nx, and this slot is cleared because the loop
                // below adds into it.
                xRot[i] = 0.0;
                for (var j = 0; j < nx; j++)
                {
                    xRot[i] += x[j] * Mr[i * nx + j];
                }
            }
        }

    }
}
