namespace EvolutionaryComputing.Data.Graph;

/// <summary>
/// One series ready to draw. The first Skip raw values are dropped, the rest are folded into steps
/// of nStep raw values, one value per step. The Original* statistics describe the raw values after
/// the skip, before folding and clamping.
/// </summary>
public class DataInfo
{
    /// <summary>
    /// One value per step, capped when the series is clamped.
    /// </summary>
    public double[] Values { get; set; }

    /// <summary>
    /// The same steps before clamping; index k matches Values[k].
    /// </summary>
    public double[] NotClampedValues { get; set; }

    /// <summary>
    /// Raw values dropped from the start, e.g. iterations.
    /// </summary>
    public int Skip { get; set; }

    /// <summary>
    /// Skip counted in steps (Skip / nStep): the empty positions left of the first value.
    /// </summary>
    public int SkipOffset { get; set; }

    /// <summary>
    /// Share of the X axis the series spans: 1, or less for a run shorter than the longest one
    /// drawn with it.
    /// </summary>
    public double XScale { get; set; }

    public double OriginalDataMin { get; set; }

    public double OriginalDataMax { get; set; }

    public double OriginalDataAvarage { get; set; }

    public double OriginalDataSum { get; set; }

    /// <summary>
    /// Number of raw values after the skip; Skip + OriginalDataCount is the series' raw length.
    /// </summary>
    internal int OriginalDataCount { get; set; }
}
