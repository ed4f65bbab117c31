/*
 * Computes a chart's layout before drawing: the label values for both axes with their measured
 * text sizes, and the pixel box in which data is plotted. Create measures the axis captions and
 * labels with a Graphics. It places the plot's left edge after the left padding and the widest Y
 * label, and the bottom edge above the X caption, X labels and paddings. The first Create overload
 * measures on the Graphics of a throwaway 5×5 bitmap, so layout can be computed without a real
 * drawing target. Fonts, label counts and paddings come from GraphSettings.
 */
using EvolutionaryComputing.Data.Graph;
using EvolutionaryComputing.Utils;
using System;
using System.Drawing;
using System.Linq;
namespace EvolutionaryComputing.GUI.Graph
{
    public class GraphInfoCreator
    {
        /// <summary>
        /// The bitmap and Graphics are disposed on return; the GraphInfo keeps only the measured
        /// sizes.
        /// </summary>
        public GraphInfo Create(int innerWidth, int totalHeight, string xAxisText, string yAxisText, GraphSettings graphSettings, MinMaxAvarageMinimum minMaxAvarageMin)
        {
            using (var targetImage = new Bitmap(5, 5))
            using (Graphics g = Graphics.FromImage(targetImage))
            {
               return Create(g, innerWidth, totalHeight, xAxisText, yAxisText, graphSettings, minMaxAvarageMin);
            }
        }

        public GraphInfo Create(Graphics g, int graphWidth, int totalHeight, string xAxisText, string yAxisText, GraphSettings graphSettings, MinMaxAvarageMinimum minMaxAvarageMin)
        {
            var xAxisTextSize = MeasureStringWidth(g, xAxisText, graphSettings.StringAxeFont);
            var yAxisTextSize = MeasureStringWidth(g, yAxisText, graphSettings.StringAxeFont);

            // X labels run from 0 to MaxCount through the integer overload, which limits how many
            // labels there are.
            var xLabels = GetLabels(0, minMaxAvarageMin.MaxCount, graphSettings.XLabelsCount);

            var yLabels = GetLabels(minMaxAvarageMin.Min, minMaxAvarageMin.Max, graphSettings.YLabelsCount, graphSettings.DoubleFormatString);
            // Y labels are sized so that integers and decimals line up; X labels are measured as
            // they are.
            SetLabelsSizeAlignByDecimalDot(g, yLabels, graphSettings.StringValueFont);
            SetLabelsSize(g, xLabels, graphSettings.StringValueFont);

            // The left margin must fit both the widest Y label and half the Y caption width,
            // whichever is larger.
            var leftOffset = Math.Max(GetMaxWidth(yLabels), yAxisTextSize.Width / 2);

            var xLabelHeight = GetMaxHeight(xLabels);

            // Top pixel row of the plot: top padding + Y caption height + caption padding, rounded
            // up, e.g. 10 + 16 + 10 = 36.
            var yValueEnd = (int)Math.Ceiling(graphSettings.TopPadding + yAxisTextSize.Height
                + graphSettings.YAxeTextPadding);

            // e.g. LeftPadding 10 + AxesPadding 10 + leftOffset 35.2 = 55.2, rounded up to 56.
            var originX = (int)Math.Ceiling(graphSettings.LeftPadding + graphSettings.AxesPadding + leftOffset);
            var xValueEnd = originX + graphWidth;
            // Bottom pixel row: totalHeight minus the X caption height, bottom padding, X label
            // height and axes padding, e.g. 300 − 16 − 30 − 13 − 10 = 231 before rounding up.
            var yValuesStart = (int)Math.Ceiling(totalHeight - xAxisTextSize.Height - graphSettings.BottomPadding
                - xLabelHeight - graphSettings.AxesPadding);

            // GDI+ y grows downward, so YStart is the top of the plot and is smaller than YEnd.
            return new GraphInfo()
            {
                XLabels = xLabels,
                YLabels = yLabels,
                XStart = originX,
                XEnd = xValueEnd,
                YStart = yValueEnd,
                YEnd = yValuesStart,
                ExpectedWidth = xValueEnd + graphSettings.RightPadding,
                ExpectedHeight = totalHeight,
                MaxYLabelWidth = leftOffset,
                xAxisText = xAxisText,
                xAxisTextSize = xAxisTextSize,
                yAxisText = yAxisText,
                yAxisTextSize = yAxisTextSize
            };
        }

        /// <summary>
        /// Produces count evenly spaced values that include both ends, e.g. min 0, max 1, count 5
        /// gives 0, 0.25, 0.5, 0.75, 1; distinct ends need count of at least 2.
        /// </summary>
        public GraphLabel[] GetLabels(double min, double max, int count, string formatString)
        {
            var span = max - min;
            var ret = new GraphLabel[count];
            for (int i = 0; i < count; i++)
            {
                var val = min + (i * span) / (count - 1);
                ret[i] = new GraphLabel()
                {
                    Value = val,
                    Text = DoubleUtils.ToGraphString(val)
                };
            }

            return ret;
        }

        public GraphLabel[] GetLabels(int from, int to, int count)
        {
            // Labels stay at least one unit apart by limiting count to the span: 0..4 with count
            // 10 becomes 4 steps of 1, while 0..25 stays at 10 steps of 2.5.
            count = Math.Min(count, to - from);
            var ret = new GraphLabel[count + 1];
            var step = (double)(to - from) / count;

            for (int i = 0; i < count + 1; i++)
            {
                var val = step * i;
                ret[i] = new GraphLabel()
                {
                    Value = val,
                    Text = val.ToString()
                };
            }

            return ret;
        }

        /// <summary>
        /// Walks from..to in count steps, spread evenly and rounded down, and inserts anotherValue
        /// once, before the first step that passes it; the array has count+2 slots to hold the
        /// extra label and the end label.
        /// </summary>
        protected GraphLabel[] GetLabels(int from, int to, int anotherValue, int count)
        {
            var ret = new GraphLabel[count + 2];
            for (int step = 0, i = 0; step <= count; step++)
            {
                // Integer arithmetic rounds each step down, e.g. 0..10 in 3 steps gives 0, 3, 6,
                // 10.
                var curr = from + step * (to - from) / count;
                if (curr > anotherValue)
                {
                    ret[i] = new GraphLabel()
                    {
                        Value = anotherValue,
                        Text = anotherValue.ToString()
                    };
                    // Setting int.MaxValue makes sure no later step inserts the extra label again;
                    // if no step passes anotherValue, the last slot stays null.
                    anotherValue = int.MaxValue;
                    i++;
                }

                ret[i] = new GraphLabel()
                {
                    Value = curr,
                    Text = curr.ToString()
                };
                i++;
            }

            return ret;
        }

        /// <summary>
        /// One label per integer in from..to inclusive, e.g. 3..6 gives four labels.
        /// </summary>
        protected GraphLabel[] GetLabels(int from, int to)
        {
            var ret = new GraphLabel[to - from + 1];
            for (int i = from; i <= to; i++)
            {
                ret[i - from] = new GraphLabel()
                {
                    Value = i,
                    Text = i.ToString()
                };
            }

            return ret;
        }

        public void SetLabelsSize(Graphics g, GraphLabel[] values, Font font)
        {
            for (int i = 0; i < values.Length; i++)
            {
                values[i].Size = MeasureStringWidth(g, values[i].Text, font);
            }
        }

        protected void SetLabelsSizeAlignByDecimalDot(Graphics g, GraphLabel[] values, Font font)
        {
            // Both ',' and '.' are checked because the separator ToGraphString produces may depend
            // on culture.
            var isDotNeeded = values.Any(x => x.Text.Contains(',') || x.Text.Contains('.'));

            if (isDotNeeded == false)
            {
                SetLabelsSize(g, values, font);
            }
            else
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // A label with no separator is measured with ",0" appended, so "5" gets the
                    // width of "5,0" and lines up with labels that have one decimal digit.
                    if (values[i].Text.Contains(',') || values[i].Text.Contains('.'))
                    {
                        values[i].Size = MeasureStringWidth(g, values[i].Text, font);
                    }
                    else
                    {
                        //sidenote u fontu co jsme teď měli je šířka ',' a '0' stejná
                        values[i].Size = MeasureStringWidth(g, values[i].Text + ",0", font);
                    }
                }
            }
        }

        protected SizeF MeasureStringWidth(Graphics g, string value, Font font)
        {
            return g.MeasureString(value, font);
        }

        /// <summary>
        /// LINQ Max throws InvalidOperationException on an empty array, so these helpers need at
        /// least one label or size.
        /// </summary>
        protected float GetMaxWidth(SizeF[] sizes) { return sizes.Max(x => x.Width); }
        protected float GetMaxHeight(SizeF[] sizes) { return sizes.Max(x => x.Height); }

        protected float GetMaxWidth(GraphLabel[] sizes) { return sizes.Max(x => x.Size.Width); }
        protected float GetMaxHeight(GraphLabel[] sizes) { return sizes.Max(x => x.Size.Height); }
    }
}
