/*
 * Pairs a numeric axis value with its text and measured size.
 */
using System.Drawing;

namespace EvolutionaryComputing.Data.Graph;

public class GraphLabel
{
    public double Value { get; set; }

    public string Text { get; set; }

    public SizeF Size { get; set; }
}
