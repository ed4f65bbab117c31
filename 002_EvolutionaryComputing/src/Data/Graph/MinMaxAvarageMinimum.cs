namespace EvolutionaryComputing.Data.Graph;

/// <summary>
/// Scale of one chart: Min and Max bound the Y axis, MaxCount is the X axis length in raw values
/// (skipped ones included), AvarageMinimum is the mean of the series' own minimums.
/// </summary>
public class MinMaxAvarageMinimum
{
    public double Min { get; set; }

    public double Max { get; set; }

    public double AvarageMinimum { get; set; }

    public int MaxCount { get; set; }
}
