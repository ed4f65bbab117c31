/*
 * Groups a shift vector, a MathNet rotation Matrix and a PermutationVector as public fields.
 */
using MathNet.Numerics.LinearAlgebra.Double;

namespace EvolutionaryComputing.Data.Data
{
    public class ShiftRotationPermutation
    {
        public VectorXD Shift;
        public Matrix Rotation;
        public PermutationVector Shuffle;
    }
}
