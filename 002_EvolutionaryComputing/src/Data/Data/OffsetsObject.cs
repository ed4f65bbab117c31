/*
 * Holds two parallel int arrays, Offsets and SubDims, both allocated at the given size and
 * zero-filled.
 */
namespace EvolutionaryComputing.Data.Data
{
    public class OffsetsObject
    {
        public int[] Offsets { get; set; }
        public int[] SubDims { get; set; }

        public OffsetsObject(int size) {
            Offsets = new int[size];
            SubDims = new int[size];
        } 
    }
}
