using EvolutionaryComputing.Data.Data;

namespace EvolutionaryComputing.Data.Helpers;

/// <summary>
/// Splits the dimensions of a hybrid function into consecutive parts, as the CEC 2017 hybrids do.
/// </summary>
public static class OffsetsCreator
{
    /// <summary>
    /// Every part but the last gets ceil(gp[i] * nx) dimensions and the last takes the rest; the
    /// offsets are the running sums of the sizes, starting at 0. The first gp.Length entries of
    /// offsets are written.
    /// </summary>
    public static void Create(OffsetsObject offsets, double[] gp, int nx)
    {
        var count = gp.Length;
        var used = 0;

        for (var i = 0; i < count - 1; i++)
        {
            offsets.SubDims[i] = (int)Math.Ceiling(gp[i] * nx);
            used += offsets.SubDims[i];
        }

        offsets.SubDims[count - 1] = nx - used;

        offsets.Offsets[0] = 0;
        for (var i = 1; i < count; i++)
        {
            offsets.Offsets[i] = offsets.Offsets[i - 1] + offsets.SubDims[i - 1];
        }
    }
}
