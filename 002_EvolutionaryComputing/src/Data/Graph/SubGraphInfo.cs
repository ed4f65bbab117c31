namespace EvolutionaryComputing.Data.Graph;

/// <summary>
/// One band of a stacked chart: its series, their common scale and captions. GraphInfo holds the
/// band's layout and is set after construction.
/// </summary>
public class SubGraphInfo
{
    public IEnumerable<DataInfo> DataInfos { get; set; }

    public MinMaxAvarageMinimum MinMaxAvarageMinimum { get; set; }

    public List<GraphCaption> Labels { get; set; }

    /// <summary>
    /// Colours each step by its not clamped value relative to the series' original maximum.
    /// </summary>
    public bool DynamicColor { get; set; }

    public GraphInfo GraphInfo { get; set; }

    public SubGraphInfo(IEnumerable<DataInfo> dataInfos, MinMaxAvarageMinimum minMaxAvarageMinimum, List<GraphCaption> labels, bool dynamicColor)
    {
        DataInfos = dataInfos;
        MinMaxAvarageMinimum = minMaxAvarageMinimum;
        Labels = labels;
        DynamicColor = dynamicColor;
    }
}
