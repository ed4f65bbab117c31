/*
 * Holds a point as a double array plus a scalar Value, with helpers for copying, norm, rescaling,
 * difference and distance. Some helpers work on the nx-entry window from StartOffset; others work
 * on the whole array from index 0.
 */
using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data
{
    public class VectorXD : IVectorXD
    {
        public double[] Values { get; set; }
         
        /// <summary>
        /// Value travels with the coordinates: both WriteTo overloads that take an IVectorXD copy
        /// it.
        /// </summary>
        public double Value { get; set; }
        public int StartOffset { get; set; }

        public VectorXD(int dimmensions)
        {
            Values = new double[dimmensions]; 
        }

        public void WriteTo(double[] dst)
        {
            for (int i = 0; i < dst.Length; i++)
            {
                dst[i] = this.Values[i];
            }
        }

        public void WriteTo(IVectorXD dst)
        {
            for (int i = 0; i < dst.Values.Length; i++)
            {
                dst.Values[i] = Values[i];
            }
            dst.Value = this.Value;
        }

        /// <summary>
        /// Copies only the window that starts at this vector's offset, placing it at the same
        /// indices in dst regardless of dst's own offset.
        /// </summary>
        public void WriteTo(IVectorXD dst, int nx)
        {
            for (int j = 0; j < nx; j++)
            {
                dst.Values[j + StartOffset] = Values[j + StartOffset];
            }

            dst.Value = this.Value;
        }

        /// <summary>
        /// Returns the Euclidean length of the nx entries that start at StartOffset.
        /// </summary>
        public double VectorSize(int nx)
        {
            double normalization = 0;
            for (int j = 0; j < nx; j++)
            {
                normalization += Values[j + StartOffset] * Values[j + StartOffset];
            }
            return Math.Sqrt(normalization);
        }

        /// <summary>
        /// Rescales the entries from StartOffset to the end so that their length equals length; a
        /// zero vector has no direction and is left unchanged. Example: (3,4) scaled to length 10
        /// has magnitude 5 and becomes (6,8).
        /// </summary>
        public void SetLength(double length)
        {
            int dimmensions = Values.Length;

            var mag = VectorSize(dimmensions - StartOffset);

            if (mag == 0)
            {
                return;
            }

            for (int j = StartOffset; j < dimmensions; j++)
            {
                Values[j] = Values[j] * length / mag;
            }
        }

        /// <summary>
        /// A zero vector is overwritten with the generator's random instance and is not rescaled
        /// afterwards, so its length is whatever the generator produces.
        /// </summary>
        public void SetLength(double length, VectorInstanceGenerator vectorInstanceGenerator)
        {
            int dimmensions = Values.Length;

            var mag = VectorSize(dimmensions - StartOffset);

            if (mag == 0)
            {
                vectorInstanceGenerator.WriteRandomInstance(this);
            }
            else
            {
                for (int j = StartOffset; j < dimmensions; j++)
                {
                    Values[j] = Values[j] * length / mag;
                }
            }
        } 

        /// <summary>
        /// Writes a - b over the full length of dst, starting from index 0 and ignoring offsets.
        /// </summary>
        public static void Direction(IVectorXD dst, IVectorXD a, IVectorXD b)
        {
            var dstValues = dst.Values;
            var aValues = a.Values;
            var bValues = b.Values;

            for (var i = 0; i < dstValues.Length; i++)
            {
                dstValues[i] = aValues[i] - bValues[i];
            }
        }

        /// <summary>
        /// Measures over the full length of a, so b must be at least as long.
        /// </summary>
        public static double Distance(IVectorXD a, IVectorXD b)
        {
            var aValues = a.Values;
            var bValues = b.Values;

            double sum = 0;
            for (var i = 0; i < aValues.Length; i++)
            {
                var delta = aValues[i] - bValues[i];
                sum += delta * delta;
            }

            return Math.Sqrt(sum);
        }

        public static double Distance(IVectorXD a, double[] b)
        {
            var aValues = a.Values;

            double sum = 0;
            for (var i = 0; i < aValues.Length; i++)
            {
                var delta = aValues[i] - b[i];
                sum += delta * delta;
            }

            return Math.Sqrt(sum);
        }

        public string ToString()
        {
            return string.Join(", ", Values) + " -> " + Value.ToString();
        }
    }
}
