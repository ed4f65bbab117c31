/*
 * Holds one caption entry: its text, the data index it refers to, and whether to draw a color
 * rectangle.
 */
namespace EvolutionaryComputing.Data.Graph;

public class GraphCaption
{
    public string Text { get; set; }

    public int DataIndex { get; set; }

    public bool DrawColorRectangle { get; set; }

    public GraphCaption(int dataIndex, string text, bool drawColorRectangle)
    {
        DataIndex = dataIndex;
        Text = text;
        DrawColorRectangle = drawColorRectangle;
    }
}
