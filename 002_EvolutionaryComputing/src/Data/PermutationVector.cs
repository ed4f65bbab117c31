/*
 * Stores integer values with a start offset and copies them into other permutation vectors or into
 * double vectors.
 */
namespace EvolutionaryComputing.Data
{
    public class PermutationVector
    {
        /// <summary>
        /// One zero-length instance shared by every caller.
        /// </summary>
        public static PermutationVector Empty = new PermutationVector(0);

        public int[] Values { get; set; }
        public int StartOffset { get; set; }
         
        public PermutationVector(int dimmensions)
        {
            Values = new int[dimmensions];
        }

        /// <summary>
        /// Copies as many entries as dst holds, starting from index 0 and ignoring both offsets, so
        /// this vector must be at least as long as dst.
        /// </summary>
        public void WriteTo(PermutationVector dst)
        {
            for (int i = 0; i < dst.Values.Length; i++)
            {
                dst.Values[i] = Values[i];
            }
        }

        /// <summary>
        /// Copies the nx values from StartOffset on, indices StartOffset up to nx + StartOffset - 1.
        /// </summary>
        public void WriteTo(VectorXD dst, int nx)
        { 
            for (int j = 0; j < nx; j++)
            {
                dst.Values[j + StartOffset] = Values[j + StartOffset];
            }
        }

        public string ToString()
        {
            return string.Join(", ", Values);
        }
    }
}
