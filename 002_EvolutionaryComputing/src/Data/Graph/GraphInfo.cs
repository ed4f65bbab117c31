/*
 * Mutable layout record for a graph: axis titles and their measured sizes, X and Y label arrays,
 * plot bounds, widest Y label width, and expected size.
 */
using System.Drawing;

namespace EvolutionaryComputing.Data.Graph;

public class GraphInfo
{
    public string xAxisText { get; set; }

    public string yAxisText { get; set; }

    public SizeF xAxisTextSize { get; set; }

    public SizeF yAxisTextSize { get; set; }

    public GraphLabel[] XLabels { get; set; }

    public GraphLabel[] YLabels { get; set; }

    public int XStart { get; set; }

    public int XEnd { get; set; }

    public int YStart { get; set; }

    public int YEnd { get; set; }

    public float MaxYLabelWidth { get; set; }

    public int ExpectedWidth { get; set; }

    public int ExpectedHeight { get; set; }

    /// <summary>
    /// Recomputed on each read, so XStart 40 and XEnd 340 give 300.
    /// </summary>
    public int InnerWidth => XEnd - XStart;

    public int InnerHeight => YEnd - YStart;
}
