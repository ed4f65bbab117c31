/*
 * Provides label generation and text measurement helpers for chart-drawing subclasses. Label
 * strings are built from numeric ranges, then measured with a Graphics, so margins can be sized
 * from the widest or tallest label.
 */
using EvolutionaryComputing.Data.Graph;
using System.Drawing;
using System.Drawing.Printing;

namespace EvolutionaryComputing.GUI.Graph;
public abstract class GraphCreatorBase
{
    /// <summary>
    /// Spreads count labels from 0 up to max in equal steps and formats each with formatString; for
    /// example, max 10 and count 3 give 0, 5 and 10.
    /// </summary>
    protected string[] GetLabels(double min, double max, int count, string formatString)
    {
        double delta = (max);
        string[] output = new string[count];
        for (int i = 0; i < count; i++)
        {
            output[i] = (i * delta / (count-1)).ToString(formatString);
        }
        return output;
    }
    protected string[] GetLabels(int from, int to, int count)
    {
        // Holds count+1 labels spread evenly over the range and rounded down. E.g. 0..100 with
        // count 4 gives 0, 25, 50, 75, 100; 0..10 with count 4 gives 0, 2, 5, 7, 10.
        string[] output = new string[count + 1];
        for (int i = 0; i <= count; i++)
        {
            output[i] = (from + i * (to - from) / count).ToString();
        }
        return output;
    }
    /// <summary>
    /// Lists every integer from from to to inclusive, so 3 and 6 give 3, 4, 5 and 6.
    /// </summary>
    protected string[] GetLabels(int from, int to)
    {
        string[] output = new string[to - from + 1];
        for (int i = from; i <= to; i++)
        {
            output[i - from] = i.ToString();
        }
        return output;
    }

    protected SizeF[] GetLabelsSize(Graphics g, string[] values, Font font)
    {
        SizeF[] output = new SizeF[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            output[i] = MeasureStringWidth(g, values[i], font);
        }
        return output;
    }

    /// <summary>
    /// When any label contains a decimal separator, whole-number labels are measured as if they
    /// ended in ",0", so a label of 5 reports the width of 5,0 and lines up with labels like 2,5.
    /// </summary>
    protected SizeF[] GetLabelsSizeAlignByDecimalDot(Graphics g, string[] values, Font font)
    {
        bool alignToDecimals = values.Any(x=>x.Contains(',') || x.Contains('.'));
        if (!alignToDecimals)
            return GetLabelsSize(g, values, font);


        SizeF[] output = new SizeF[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            if(values[i].Contains(',') || values[i].Contains('.'))
            {
                output[i] = MeasureStringWidth(g, values[i], font);
            }
            else
            {
                //přidání , pro shodnou velikost listu na ose X
                output[i] = MeasureStringWidth(g, values[i] + ",0", font);
            }
        }
        return output;
    }

    protected SizeF MeasureStringWidth(Graphics g, string value, Font font)
    {
        return g.MeasureString(value, font);
    }

    /// <summary>
    /// Max throws on an empty array, so callers must pass at least one size.
    /// </summary>
    protected float GetMaxWidth(SizeF[] sizes)
    {
        return sizes.Max(x => x.Width);
    }
    protected float GetMaxHeight(SizeF[] sizes)
    {
        return sizes.Max(x => x.Height);
    }
}
