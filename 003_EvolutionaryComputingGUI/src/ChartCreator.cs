/*
 * Draws a bar chart of ChartParticle values onto a GDI+ surface, which is either a supplied
 * Graphics or a Bitmap. DrawToGraphics measures the axis titles and labels to size the margins and
 * works out the plot rectangle. It scales the y axis from zero to the largest value of any
 * particle. It then paints the background, the horizontal grid lines with their y labels, one bar
 * slot per particle with its x label, and finally the titles and the axes. When bars reach 40 px,
 * slots are centred with gaps between them; when bars are narrower, slots are packed edge to edge
 * on whole pixels. Brushes, pens and fonts are instance fields that every call reuses.
 */
using EvolutionaryComputing.Data;
using EvolutionaryComputing.GUI.Graph;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace EvolutionaryComputing.GUI
{
    public class ChartCreator : GraphCreatorBase
    {
        // ***** default values of graph view (may be important to make modifiable but it messes with the code)

        private float DefaultBarSpace = 2f; // gap (in pixels) between bars (if is negative - bars intersect)
        private float DefaultBarWidth = 40; // (maximum) width of one bar (in pixels)
        private float DefaultLeftPadding = 10f; // free space between left of form and graph (in pixels) 
        private float DefaultRightPadding = 10f; // free space between right of form and graph (in pixels) 
        private float DefaultTopPadding = 10f; // free space between top of form and graph (in pixels) 
        private float DefaultBottomPadding = 10f; // free space between bottom of form and graph (in pixels) 
        private float DefaultAxesPadding = 10f; // default distance between axe labels and axes (in pixels) 
        private float DefaultYAxeTextPadding = 10f; // default distance between y axe text and graph's top (in pixels) 
        private float DefaultGraphLeftRightPadding = 5f; // free space (in pixels) between first/last bar and y axe 

        // ***** default values of colors, fonts, etc

        private float DefaultFontSize = 10f;
        private float DefaultPenWidth = 0.5f;

        private Brush BackGroundColor = Brushes.White;
        private Brush BarColor1 = Brushes.Teal;
        private Brush BarColor2 = Brushes.BlueViolet;
        private Brush BarColor3 = Brushes.Bisque; // not used
        /// <summary>
        /// Chosen by value index, so value j of every particle is filled with BarColors[j]; a
        /// particle may carry at most five values.
        /// </summary>
        private Brush[] BarColors = new Brush[] { Brushes.CadetBlue, Brushes.PaleVioletRed, Brushes.Teal, Brushes.BlueViolet, Brushes.Bisque };
        private Brush TextBrush = Brushes.Black;

        private Pen AxesPen = new Pen(Brushes.DarkSlateGray, 1f);
        private Pen BarPen = new Pen(Brushes.Black, 1f);
        private Pen HorizontalLinesPen = new Pen(Brushes.LightGray, 0.5f);
        private Font DefaultStringValueFont = new Font(FontFamily.GenericSerif, 8f);
        private Font DefaultStringAxeFont = new Font(FontFamily.GenericSerif, 10f);

        /// <summary>
        /// Allows one optional decimal digit in y labels, so 3.0 prints as 3 and 2.5 prints as 2.5.
        /// </summary>
        private string DoubleFormatString = "0.#";

        /// <summary>
        /// Wraps the bitmap in a Graphics that the using block disposes when drawing ends, and
        /// draws a chart that fills the whole bitmap.
        /// </summary>
        public void DrawToBitmap(Bitmap bitmap,ChartParticle[] particles, int yLabelsCount, string xAxisText, string yAxisText)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                DrawToGraphics(g, bitmap.Width, bitmap.Height, particles, yLabelsCount, xAxisText, yAxisText);
            }

        }

        /// <summary>
        /// For each value index, takes the min and max of that index over all particles and keeps
        /// the pair with the widest spread. particles[0] sets how many indices there are, so the
        /// array must not be empty. Example: spans of 1 to 5 and 2 to 10 give (2, 10). On a tie the
        /// earlier index is kept, and if every spread is zero the result is (0, 0).
        /// </summary>
        public (double, double) GetMinAndMaxOfBiggestRange(ChartParticle[] particles)
        {
            int numberOfValues = particles[0].Values.Length;
            double min = 0;
            double max = 0;
            double finalMax = 0;
            double finalMin = 0; 
            double largestRange = 0;

            for (int i = 0; i < numberOfValues; i++)
            {
                IEnumerable<double> singleValues = particles.Select(x => x.Values[i]);
                min = singleValues.Min();
                max = singleValues.Max();
                if (max - min > largestRange)
                {
                    finalMin = min;
                    finalMax = max;
                    largestRange = max - min;
                }
            }
            return (finalMin, finalMax);
        }

        /// <summary>
        /// Keeps the index whose maximum is highest, paired with that same index's minimum. Because
        /// finalMax starts at 0 and the test is strict, an index wins only if its maximum is above
        /// zero; if no index has one, the result is (0, 0).
        /// </summary>
        public (double, double) GetMinAndMaxOfMax(ChartParticle[] particles)
        {
            int numberOfValues = particles[0].Values.Length;
            double min = 0;
            double max = 0;
            double finalMax = 0;
            double finalMin = 0;
            double largestRange = 0;

            for (int i = 0; i < numberOfValues; i++)
            {
                IEnumerable<double> singleValues = particles.Select(x => x.Values[i]);
                min = singleValues.Min();
                max = singleValues.Max();
                if (max > finalMax)
                {
                    finalMin = min;
                    finalMax = max;
                }
            }
            return (finalMin, finalMax);
        }

        public void DrawToGraphics(Graphics g, int width, int height, ChartParticle[] particles, int yLabelsCount, string xAxisText, string yAxisText)
        {
            SizeF xAxisTextSize = MeasureStringWidth(g, xAxisText, DefaultStringAxeFont);
            SizeF yAxisTextSize = MeasureStringWidth(g, yAxisText, DefaultStringAxeFont);
            // The bar loops walk xLabels and use the same index i for particles and xLabelSizes,
            // so these arrays are read in step.
            string[] xLabels = GetLabels(1, particles.Length);
            var (minValue, maxValue) = GetMinAndMaxOfMax(particles);
            string[] yLabels = GetLabels(0d, maxValue, yLabelsCount, DoubleFormatString);
            SizeF[] yLabelSizes = GetLabelsSizeAlignByDecimalDot(g, yLabels, DefaultStringValueFont);
            SizeF[] xLabelSizes = GetLabelsSize(g, xLabels, DefaultStringValueFont);
            // The y title is later centred on the y axis, so reserving at least half its width
            // keeps it from crossing into the left padding.
            float leftPadding = Math.Max(GetMaxWidth(yLabelSizes), yAxisTextSize.Width / 2);
            float bottomAxesLabelHeight = GetMaxHeight(xLabelSizes);
            float axesTopYcord = DefaultTopPadding + yAxisTextSize.Height + DefaultYAxeTextPadding;
            float axesLeftXcord = DefaultLeftPadding + DefaultAxesPadding + leftPadding ;
            float axesRightXcord = width - DefaultRightPadding;
            // Stacks, from the bottom edge upward, the padding, the x title, a gap, the x label
            // row and another gap. Example: height 400 with a 15 px title and 12 px labels gives
            // 400 - 10 - 15 - 10 - 12 - 10 = 343.
            float axesBottomYcord = height - DefaultBottomPadding-xAxisTextSize.Height - DefaultAxesPadding - bottomAxesLabelHeight - DefaultAxesPadding;
            float graphWidth = axesRightXcord - axesLeftXcord;
            float graphHeight = axesBottomYcord - axesTopYcord;
            bool dynamicBarSpacing = false;
            // Threshold in pixels: bars narrower than this are packed edge to edge, and wider ones
            // are spread out with gaps.
            int minBarSpace = 40;
            // The bars of this chart narrow to fit its width; the field keeps its default. Example:
            // a graph 400 px wide with 20 items gives min(40, 20) = 20.
            float barWidth = Math.Min(DefaultBarWidth, graphWidth / xLabels.Length);
            // The default width is 40, so this only holds once bars have been narrowed below it.
            if(minBarSpace > barWidth)
            {
                dynamicBarSpacing = true;
            }
            // Pixels per unit of value. Example: a 200 px plot with a maximum of 50 gives 4, so a
            // value of 12.5 becomes a bar 50 px tall.
            double coefficient = graphHeight / maxValue;

            // The background is filled first and the axes are drawn last, so the grid lines sit
            // under the bars and the axes sit over them.
            g.FillRectangle(BackGroundColor, new Rectangle(0, 0, width, height));

            for (int i = 0; i < yLabels.Length; i++)
            {
                // Grid lines are spaced by yLabelsCount - 1 intervals, counting upward from the x
                // axis. Example: 5 labels over 200 px put a line every 50 px, with label 0 on the
                // axis and label 4 at the top.
                float Ycoord = axesBottomYcord - i * graphHeight / (yLabelsCount - 1);
                g.DrawLine(HorizontalLinesPen, new PointF(axesLeftXcord, Ycoord), new PointF(axesRightXcord, Ycoord));
                Ycoord -= yLabelSizes[i].Height / 2;
                g.DrawString(yLabels[i], DefaultStringValueFont, TextBrush, new PointF(DefaultLeftPadding + leftPadding - yLabelSizes[i].Width, Ycoord));
            }

            if (dynamicBarSpacing)
            {
                // Bars are laid edge to edge starting at the axis, and their edges are rounded to
                // whole pixels. Each bar starts where the previous one ended, so there are no gaps
                // between them. Example: a left edge of 30.4 and a width of 12.3 give edges at 31,
                // 43, 55, 67 and 80, so the widths are 12, 12, 12 and 13.
                float Xcord = axesLeftXcord;
                int lastXCord = (int)Math.Ceiling(Xcord);
                
                for (int i = 0; i < xLabels.Length; i++)
                {
                    int start = lastXCord;
                    Xcord += barWidth;
                    int roundXCoord = (int)Math.Round(Xcord);
                    lastXCord = roundXCoord;
                    int roundedWidth = roundXCoord-start;
                    var values = particles[i].Values;
                    // All values of a particle share one base and one x span and are drawn in
                    // index order. A later, taller value therefore covers the earlier ones, and a
                    // shorter value stays visible only if it is drawn after a taller one.
                    for (int j = 0; j < values.Length; j++)
                    {
                        g.FillRectangle(BarColors[j], new RectangleF(start, axesBottomYcord - (float)(values[j] * coefficient), roundedWidth, (float)(values[j] * coefficient)));
                        g.DrawRectangle(BarPen, start, axesBottomYcord - (float)(values[j] * coefficient), roundedWidth, (float)(values[j] * coefficient));
                    }

                    float centeredLabel = (roundXCoord + start) / 2f;
                    g.DrawString(xLabels[i], DefaultStringValueFont, TextBrush, new PointF(centeredLabel - xLabelSizes[i].Width / 2, axesBottomYcord + DefaultAxesPadding));
                }
            }
            else
            {
                for (int i = 0; i < xLabels.Length; i++)
                {
                    // Bar centres split the plot width into n + 1 equal steps. Example: a width of
                    // 400 with 3 bars puts the centres 100, 200 and 300 px from the axis, and a 40
                    // px bar centred at 100 starts at 80.
                    float Xcord = axesLeftXcord + ((i + 1) * graphWidth / (xLabels.Length + 1));
                    float barStartX = Xcord - barWidth / 2;

                    var values = particles[i].Values;
                    for (int j = 0; j < values.Length; j++)
                    {
                        g.FillRectangle(BarColors[j], new RectangleF(barStartX, axesBottomYcord - (float)(values[j] * coefficient), barWidth, (float)(values[j] * coefficient)));
                        g.DrawRectangle(BarPen, barStartX, axesBottomYcord - (float)(values[j] * coefficient), barWidth, (float)(values[j] * coefficient));
                    }

                    g.DrawString(xLabels[i], DefaultStringValueFont, TextBrush, new PointF(Xcord - xLabelSizes[i].Width / 2, axesBottomYcord + DefaultAxesPadding));
                }
            }


            g.DrawString(yAxisText, DefaultStringAxeFont, TextBrush, new PointF(axesLeftXcord - yAxisTextSize.Width / 2, DefaultTopPadding));
            // The x title is centred between the two axis ends and placed below the x label row,
            // using the height of the first label.
            g.DrawString(xAxisText, DefaultStringAxeFont, TextBrush, new PointF((axesLeftXcord + axesRightXcord) / 2 - xAxisTextSize.Width / 2, axesBottomYcord + DefaultAxesPadding + xLabelSizes[0].Height + DefaultAxesPadding));
            g.DrawLine(AxesPen, new PointF(axesLeftXcord, axesTopYcord), new PointF(axesLeftXcord, axesBottomYcord));
            g.DrawLine(AxesPen, new PointF(axesLeftXcord, axesBottomYcord), new PointF(axesRightXcord, axesBottomYcord));
        }

    }
}
