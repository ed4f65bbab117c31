/*
 * Draws line charts of numeric series with GDI+, either as one chart or as a vertical stack of
 * subgraphs that share a left edge and width. Layout comes from GraphInfo, which GraphInfoCreator
 * builds for a single chart and the caller supplies for subgraphs. The value range comes from
 * MinMaxAvarageMinimum. PlotToBitmap paints the background and hands off to PlotToGraphics, which
 * draws axes and text through DrawAxes and each series through DrawGraph or its sparse-data
 * variant. Series colours cycle through PlotColorsLightBg by index. When a subgraph enables
 * DynamicColor, segments instead take shared pens or brushes chosen by the ratio of each unclamped
 * value to the data's original maximum.
 */
using EvolutionaryComputing.Data.Graph;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.GUI.Graph;
public class GraphCreator : GraphCreatorBase
{
    /// <summary>
    /// Colours for dynamic-colour mode, indexed in parallel with DynamicPens and DynamicBrushes.
    /// </summary>
    private Color[] DynamicColors;
    private Pen[] DynamicPens;
    private SolidBrush[] DynamicBrushes;
    /// <summary>
    /// Upper bounds of the value-to-maximum ratio bands; band i maps to DynamicPens[i] and
    /// DynamicBrushes[i].
    /// </summary>
    private double[] DynamicRanges;

    /// <summary>
    /// Fonts, brushes, pens and paddings read by every draw and layout call.
    /// </summary>
    public GraphSettings GraphSettings = new GraphSettings();

    /// <summary>
    /// Gap in pixels between stacked subgraphs; the bitmap grows by this amount once per gap.
    /// </summary>
    private int _graphsVerticalMargin = 20;

    public List<Color> PlotColorsDarkBg = new List<Color>
    {
        Color.Wheat,
        Color.Yellow,
        Color.Green,
        Color.Blue,
        Color.Violet,
        Color.Gray,
        Color.Brown,
        Color.BurlyWood,
        Color.BlanchedAlmond,
        Color.Orange,
        Color.PaleGreen,
        Color.Orchid,
        Color.Green,
        Color.Red,
        Color.SeaShell,
        Color.Salmon,
        Color.Plum,
        Color.SteelBlue,
        Color.Sienna,
        Color.Silver,
        Color.OrangeRed,
        Color.PaleGreen,
        Color.Olive,
        Color.NavajoWhite,
        Color.MistyRose,
        Color.MediumSlateBlue,
        Color.Maroon,
        Color.Linen,
        Color.LightSalmon,
        Color.Indigo,
    };
    /// <summary>
    /// Series colours for both plotting paths and the legend swatches. An index wraps modulo the 30
    /// entries, so series 30 gets OrangeRed again, like series 0.
    /// </summary>
    public List<Color> PlotColorsLightBg = new List<Color>
    {
        Color.OrangeRed,
        Color.Olive,
        Color.DarkBlue,
        Color.Black,
        Color.DarkGreen,
        Color.Blue,
        Color.Violet,
        Color.Gray,
        Color.Brown,
        Color.BurlyWood,
        Color.Black,
        Color.Orange,
        Color.PaleGreen,
        Color.Orchid,
        Color.DarkGreen,
        Color.Red,
        Color.DarkCyan,
        Color.Salmon,
        Color.Plum,
        Color.SteelBlue,
        Color.OrangeRed,
        Color.DarkOrange,
        Color.DarkGreen,
        Color.DarkKhaki,
        Color.DarkSlateBlue,
        Color.MediumSlateBlue,
        Color.Maroon,
        Color.DarkRed,
        Color.DarkGoldenrod,
        Color.DarkMagenta
    };

    public GraphCreator()
    {
        // Four ascending thresholds split ratios into bands below 0.2, 0.4, 0.6 and 0.8; ratios of
        // 0.8 and above fall through to the last colour.
        DynamicRanges = new double[4] { 0.2, 0.4, 0.6, 0.8 };
        DynamicColors = new Color[6] { Color.DeepPink, Color.CadetBlue, Color.YellowGreen, Color.Orange, Color.Red, Color.DarkViolet};

        // One pen and one brush per dynamic colour, created once and shared by every draw that
        // uses dynamic colouring.
        DynamicPens = new Pen[DynamicColors.Length];
        DynamicBrushes = new SolidBrush[DynamicColors.Length];

        int i = 0;
        foreach (var color in DynamicColors)
        {
            DynamicPens[i] = new Pen(color);
            DynamicBrushes[i] = new SolidBrush(color);
            i++;
        }
    }

    /// <summary>
    /// Lays out a single chart with GraphInfoCreator from the inner width, total height and axis
    /// texts, then renders it onto a new bitmap of the computed size. The caller owns the returned
    /// bitmap and must dispose it.
    /// </summary>
    public Bitmap PlotToBitmap(int innerWidth, int totalHeight, IEnumerable<DataInfo> dataInfos, MinMaxAvarageMinimum minMaxAvarageMin, string xAxisText, string yAxisText)
    {
        var graphInfo = new GraphInfoCreator().Create(innerWidth, totalHeight, xAxisText, yAxisText, GraphSettings, minMaxAvarageMin);

        var bmp = new Bitmap(graphInfo.ExpectedWidth, graphInfo.ExpectedHeight);
        using(var g = Graphics.FromImage(bmp))
        {
            // The background is painted first because PlotToGraphics only adds axes, text and
            // lines, and it draws nothing at all when there is no data.
            g.FillRectangle(GraphSettings.BackGroundColor, 0, 0, graphInfo.ExpectedWidth, graphInfo.ExpectedHeight);
            PlotToGraphics(g, dataInfos, graphInfo, minMaxAvarageMin);
        }
        return bmp;
    }
    /// <summary>
    /// Stacks subgraphs vertically in one bitmap. Each subgraph's GraphInfo is changed in place so
    /// that all of them share the widest left margin, the widest width and the widest y-label
    /// width. The plot height left after the first subgraph's margins is split evenly among them.
    /// At least one subgraph is required, because the first is read for its margins.
    /// </summary>
    public Bitmap PlotToBitmap(int innerWidth, int totalHeight, IEnumerable<SubGraphInfo> subGraphInfos, string xAxisText, string yAxisText)
    {
        int expectedWidth = subGraphInfos.Max(x => x.GraphInfo.ExpectedWidth);
        // Taking the largest XStart leaves room for the widest y labels of any subgraph; each XEnd
        // moves by the same shift, so every plot keeps its width.
        int xStart = subGraphInfos.Max(x => x.GraphInfo.XStart);
        float maxYLabelWidth = subGraphInfos.Max(x => x.GraphInfo.MaxYLabelWidth);
        var sample = subGraphInfos.FirstOrDefault();
        // InnerHeight minus ExpectedHeight is the negative of the sample's non-plot margins. For
        // example, totalHeight 600, ExpectedHeight 400 and InnerHeight 300 leave 500 pixels of
        // plot area, so two subgraphs get 250 each.
        int innerTotalHeight = totalHeight + (sample.GraphInfo.InnerHeight - sample.GraphInfo.ExpectedHeight);

        int innerHeight = innerTotalHeight / subGraphInfos.Count();


        int yStart = sample.GraphInfo.YStart;
        int offset = 0;

        foreach (var subGraph in subGraphInfos)
        {
            int xShift = xStart - subGraph.GraphInfo.XStart;
            subGraph.GraphInfo.XStart = xStart;
            subGraph.GraphInfo.XEnd += xShift;
            subGraph.GraphInfo.ExpectedWidth = expectedWidth;
            // offset is 0 for the first subgraph and _graphsVerticalMargin after that. With YStart
            // 50 and 250-pixel plots, the bands are 50–300 and 320–570.
            subGraph.GraphInfo.YStart = yStart + offset;
            subGraph.GraphInfo.YEnd = subGraph.GraphInfo.YStart + innerHeight;
            yStart = subGraph.GraphInfo.YEnd;

            subGraph.GraphInfo.MaxYLabelWidth = maxYLabelWidth;
            offset = _graphsVerticalMargin;
        }
        // Adds one margin per gap between subgraphs, so 600 becomes 620 for two subgraphs and the
        // spacing doesn't push the last plot off the image.
        totalHeight += offset * (subGraphInfos.Count() - 1);
        var bmpgraph = new Bitmap(expectedWidth, totalHeight);
        using (var g = Graphics.FromImage(bmpgraph))
        {
            g.FillRectangle(GraphSettings.BackGroundColor, 0, 0, expectedWidth, totalHeight);
            PlotToGraphics(g, subGraphInfos);
        }
        return bmpgraph;        
    }

    /// <summary>
    /// Draws one chart: the axes and minimum captions first, then each series in palette order.
    /// Series with fewer values than plot pixels use the line-only drawer, because DrawGraph
    /// renders a flat segment as a single pixel, which would leave gaps when each segment spans
    /// several pixels.
    /// </summary>
    public void PlotToGraphics(Graphics graphics, IEnumerable<DataInfo> dataInfos, GraphInfo graphInfo, MinMaxAvarageMinimum minMaxAvarageMin)
    {
        if (dataInfos == null || !dataInfos.Any())
            return;
        
        // Passing null as the subgraph makes DrawAxes write the minimum captions instead of a
        // legend.
        DrawAxes(graphics, graphInfo, null, GraphSettings, minMaxAvarageMin);
        
        int i = 0;
        foreach (var dataInfo in dataInfos)
        {
            var color = PlotColorsLightBg[i % PlotColorsLightBg.Count];
            if (dataInfo.Values.Length < graphInfo.InnerWidth)
            {
                DrawGraphWithSmallNumberOfPoints(graphics, dataInfo, null, color, graphInfo, minMaxAvarageMin);
            }
            else
            {
                DrawGraph(graphics, dataInfo, null, color, graphInfo, minMaxAvarageMin);
            }
            i++;
        }
    }
    /// <summary>
    /// X labels and the x-axis title appear only under the last subgraph, and the y-axis title only
    /// above the first, so the stack reads as one chart. Colours restart at index 0 in each
    /// subgraph, which matches the legend swatches drawn from label.DataIndex. Every series here
    /// goes through DrawGraph, whatever its point count.
    /// </summary>
    public void PlotToGraphics(Graphics graphics, IEnumerable<SubGraphInfo> subGraphInfos)
    {
        if (subGraphInfos == null || !subGraphInfos.Any())
            return;

        int i = 0;
        int cnt = subGraphInfos.Count();

        foreach (var subGraph in subGraphInfos)
        {
            DrawAxes(graphics, subGraph.GraphInfo, subGraph, GraphSettings, subGraph.MinMaxAvarageMinimum, i == cnt-1, i==0);
            int j = 0;
            foreach (var dataInfo in subGraph.DataInfos)
            {
                var color = GetColor(j);
                DrawGraph(graphics, dataInfo, subGraph, color, subGraph.GraphInfo, subGraph.MinMaxAvarageMinimum);
                j++;
            }
            i++;
        }
    }

    private Color GetColor(int index)
    {
        return PlotColorsLightBg[index % PlotColorsLightBg.Count];
    }

    /// <summary>
    /// Plots a series as segments scaled into the plot area, each running from the previous value
    /// to the current one. A segment that stays on one pixel row is drawn as a 1×1 rectangle at its
    /// start; any other segment is drawn as a line. With DynamicColor set, each segment takes the
    /// shared pen or brush for its unclamped value's share of OriginalDataMax.
    /// </summary>
    private void DrawGraph(Graphics graphics, DataInfo dataInfo, SubGraphInfo subGraphInfo, Color color, GraphInfo graphInfo, MinMaxAvarageMinimum minMaxAvgMin)
    {
        int graphWidth = graphInfo.InnerWidth;
        int graphHeight = graphInfo.InnerHeight;
        int xStart = graphInfo.XStart;
        int yStart = graphInfo.YStart;

        double minValue = minMaxAvgMin.Min;
        double maxValue = minMaxAvgMin.Max;
        double valueDelta = maxValue - minValue;

        // The dynamic colours swap in the shared pens and brushes; these two are released here.
        using Pen colorPen = new Pen(color, 1);
        using SolidBrush colorBrush = new SolidBrush(color);
        Pen pen = colorPen;
        SolidBrush brush = colorBrush;

        // With Min equal to Max, scaling would divide by zero, so only a flat line along the
        // bottom axis is drawn.
        if (valueDelta == 0)
        {
            graphics.DrawLine(pen, xStart, graphInfo.YEnd, graphInfo.XEnd, graphInfo.YEnd);
        }
        else
        {
            // Starting i at SkipOffset and counting the offset into pointsCount shifts the series
            // right, as though the skipped points were present. For example, 100 values with
            // SkipOffset 50 give pointsCount 150, so the first segment starts a third of the way
            // across.
            int i = dataInfo.SkipOffset;
            double xScale = dataInfo.XScale;
            double[] values = dataInfo.Values;
            // The first segment runs from the first value to itself, so Values must hold at least
            // one element.
            double lastVal = values[0];
            int pointsCount = values.Count() + dataInfo.SkipOffset;
            foreach (var value in values)
            {
                double val = value;
                // Values above Max are clamped so lines stay below the top of the plot area.
                if (lastVal > maxValue)
                    lastVal = maxValue;
                if (val > maxValue)
                    val = maxValue;

                // i * graphWidth / pointsCount is integer division done before xScale is applied:
                // with width 500 and 1000 points, i = 3 gives 1500 / 1000 = 1 pixel. Y is the
                // value's fraction of the range times the height, so a range of 0–10, a height of
                // 200 and a value of 2.5 give 50.
                int x1 = (int)(i * graphWidth / pointsCount * xScale);
                int y1 = (int)((lastVal - minValue) / valueDelta * graphHeight);
                int x2 = (int)((i + 1) * graphWidth / pointsCount * xScale);
                int y2 = (int)((val - minValue) / valueDelta * graphHeight);
                if (y1 == y2)
                {
                    if (subGraphInfo?.DynamicColor == true)
                        brush = GetDynamicBrush(dataInfo.NotClampedValues[i- dataInfo.SkipOffset], dataInfo.OriginalDataMax);
                    graphics.FillRectangle(brush, x1 + xStart, graphHeight - y2 + yStart, 1, 1);
                }
                else
                {
                    if (subGraphInfo?.DynamicColor == true)
                        pen = GetDynamicPen(dataInfo.NotClampedValues[i - dataInfo.SkipOffset], dataInfo.OriginalDataMax);

                    // Screen y grows downward, so each scaled y is subtracted from the height to
                    // place larger values higher.
                    graphics.DrawLine(pen, x1 + xStart, graphHeight - y1 + yStart, x2 + xStart, graphHeight - y2 + yStart);
                }
                lastVal = val;
                i += 1;
            }
        }
    }
    /// <summary>
    /// Uses the same scaling, clamping and skip handling as DrawGraph, but draws every segment as a
    /// line, flat ones included, so dynamic colouring only ever changes the pen.
    /// </summary>
    private void DrawGraphWithSmallNumberOfPoints(Graphics graphics, DataInfo dataInfo, SubGraphInfo subGraphInfo, Color color, GraphInfo graphInfo, MinMaxAvarageMinimum minMaxAvgMin)
    {
        int graphWidth = graphInfo.InnerWidth;
        int graphHeight = graphInfo.InnerHeight;
        int xStart = graphInfo.XStart;
        int yStart = graphInfo.YStart;

        double minValue = minMaxAvgMin.Min;
        double maxValue = minMaxAvgMin.Max;
        double valueDelta = maxValue - minValue;

        using Pen colorPen = new Pen(color, 1);
        using SolidBrush brush = new SolidBrush(color);
        Pen pen = colorPen;

        if (valueDelta == 0)
        {
            graphics.DrawLine(pen, xStart, graphInfo.YEnd, graphInfo.XEnd, graphInfo.YEnd);
        }
        else
        {
            int i = dataInfo.SkipOffset;
            double xScale = dataInfo.XScale;
            double[] values = dataInfo.Values;
            double lastVal = values[0];
            int pointsCount = values.Count() + dataInfo.SkipOffset;
            foreach (var value in values)
            {
                double val = value;
                if (lastVal > maxValue)
                    lastVal = maxValue;
                if (val > maxValue)
                    val = maxValue;

                int x1 = (int)(i * graphWidth / pointsCount * xScale);
                int y1 = (int)((lastVal - minValue) / valueDelta * graphHeight);
                int x2 = (int)((i + 1) * graphWidth / pointsCount * xScale);
                int y2 = (int)((val - minValue) / valueDelta * graphHeight);
                if (subGraphInfo?.DynamicColor == true)
                    pen = GetDynamicPen(dataInfo.NotClampedValues[i - dataInfo.SkipOffset], dataInfo.OriginalDataMax);
                graphics.DrawLine(pen, x1 + xStart, graphHeight - y1 + yStart, x2 + xStart, graphHeight - y2 + yStart);
                
                lastVal = val;
                i += 1;
            }
        }
    }

    /// <summary>
    /// Maps a value's share of maxVal to a band colour. With maxVal 100, a value of 30 gives ratio
    /// 0.3, which is below 0.4, so pen 1 (CadetBlue). Ratios of 0.8 or more, including values above
    /// maxVal, return pen 5, and negative ratios land in the first band.
    /// </summary>
    private Pen GetDynamicPen(double val, double maxVal)
    {
        // A zero maximum would make the ratio infinite or NaN, so the first colour is returned
        // instead.
        if (maxVal == 0)
            return DynamicPens[0];
        double ratio = val / maxVal;
        for (int i = 0; i < DynamicRanges.Length; i++)
        {
            if (ratio < DynamicRanges[i])
                return DynamicPens[i];
        }
        return DynamicPens[5];
    }

    /// <summary>
    /// Brush counterpart of GetDynamicPen with the same bands, used for single-pixel flat segments.
    /// </summary>
    private SolidBrush GetDynamicBrush(double val, double maxVal)
    {
        if (maxVal == 0)
            return DynamicBrushes[0];

        double ratio = val / maxVal;
        for (int i = 0; i < DynamicRanges.Length; i++)
        {
            if (ratio < DynamicRanges[i])
                return DynamicBrushes[i];
        }
        return DynamicBrushes[5];
    }

    /// <summary>
    /// Draws the y and x labels, an optional skip marker, the axis titles, the left and bottom axis
    /// lines, and either a subgraph legend or the minimum captions. Every position comes from
    /// GraphInfo, so its label texts and measured sizes must already be filled in.
    /// </summary>
    private void DrawAxes(Graphics graphics, GraphInfo graphInfo, SubGraphInfo subGraphInfo, GraphSettings gs, MinMaxAvarageMinimum minMaxAvarageMin, bool drawXLabels = true, bool drawYAxisText = true)
    {
        int xStart = graphInfo.XStart;
        int yStart = graphInfo.YStart;
        int xEnd = graphInfo.XEnd;
        int yEnd = graphInfo.YEnd;
        int graphWidth = xEnd - xStart;
        int graphHeight = yEnd - yStart;

        var yLabels = graphInfo.YLabels;
        for (int i = 0; i < yLabels.Length; i++)
        {
            // Labels are spread evenly from yEnd (label 0) up to yStart and centred on their tick.
            // Integer division by Length - 1 means at least two y labels are needed. Each label is
            // right-aligned at LeftPadding plus the widest label width.
            float yLabelPosY = yEnd - (i * graphHeight / (yLabels.Length - 1));
            yLabelPosY -= graphInfo.YLabels[i].Size.Height / 2.0f;
            graphics.DrawString(yLabels[i].Text, gs.StringValueFont, gs.TextBrush, new PointF(gs.LeftPadding + graphInfo.MaxYLabelWidth - graphInfo.YLabels[i].Size.Width, yLabelPosY));
        }

        var xlabels = graphInfo.XLabels;
        // Each x label sits at a position proportional to its value over the largest value, so the
        // largest value lands at xEnd.
        var maxXvalue = xlabels.Max(x=>x.Value);
        if (drawXLabels)
        {
            float lastTextEndX = 0;
            float rowOffset = 0;
            // Every label but the last is centred on its position; the last is right-aligned to
            // xEnd below, so it stays within the plot width.
            for (int i = 0; i < xlabels.Length - 1; i++)
            {
                float xLabelPosX = xStart + (float)(xlabels[i].Value * graphWidth / maxXvalue);
                xLabelPosX -= graphInfo.XLabels[i].Size.Width / 2.0f;

                //x labely se někdy kryjí/dotýkají pokud je funkce stejna
                //Zde jsem to vyřešil velkym odsazením

                rowOffset = 0;
                // A label starting within 5 pixels of the previous label's end drops 15 pixels
                // lower; a previous end at 100 and a start at 103 trigger this.
                if (lastTextEndX + 5 >= xLabelPosX)
                {
                    rowOffset = 15;
                }

                lastTextEndX = xLabelPosX + graphInfo.XLabels[i].Size.Width;
                graphics.DrawString(xlabels[i].Text, gs.StringValueFont, gs.TextBrush, new PointF(xLabelPosX, yEnd + gs.AxesPadding + rowOffset));
            }
            graphics.DrawString(xlabels[xlabels.Length - 1].Text, gs.StringValueFont, gs.TextBrush, new PointF(xEnd - graphInfo.XLabels[xlabels.Length - 1].Size.Width, yEnd + gs.AxesPadding));
        }

        //Skip offset
        if (subGraphInfo?.DataInfos.FirstOrDefault()?.SkipOffset > 0)
        {
            // When the first series has a SkipOffset, its Skip value is written under the axis at
            // the x position proportional to that value.
            var skip = subGraphInfo.DataInfos.FirstOrDefault()?.Skip;
            string str = skip.ToString();
            var strMes = MeasureStringWidth(graphics, str, gs.StringValueFont);
            float xLabelPosX = xStart + (float)(skip * graphWidth / maxXvalue);
            xLabelPosX -= strMes.Width / 2.0f;

            graphics.DrawString(str, gs.StringValueFont, gs.TextBrush, new PointF(xLabelPosX, yEnd + gs.AxesPadding));
        }

        //Popisky os
        if (drawYAxisText)
        {
            // The y-axis title is centred horizontally on the y axis at the top padding.
            graphics.DrawString(graphInfo.yAxisText, gs.StringAxeFont, gs.TextBrush, new PointF(xStart - graphInfo.yAxisTextSize.Width / 2.0f, gs.TopPadding));
        }
        if (drawXLabels)
        {
            // The x-axis title is centred under the plot, one label height plus two AxesPadding
            // gaps below the axis.
            graphics.DrawString(graphInfo.xAxisText, gs.StringAxeFont, gs.TextBrush, new PointF((xStart + xEnd) / 2 - graphInfo.xAxisTextSize.Width / 2.0f, yEnd + gs.AxesPadding + graphInfo.XLabels[0].Size.Height + gs.AxesPadding));
        }
        
        
        //Os kreslicí plochy
        graphics.DrawLine(gs.AxesPen, new PointF(xStart, yStart), new PointF(xStart, yEnd));
        graphics.DrawLine(gs.AxesPen, new PointF(xStart, yEnd), new PointF(xEnd, yEnd));

        //Popisky grafů
        if (subGraphInfo != null)
        {
            // Legend lines are centred over the plot and stacked downwards; each moves down by its
            // measured height plus a quarter of YAxeTextPadding.
            float labelOffsetY = 0;
            int dataIndex = 0;
            int rectWidth = 20;
            int rectHeight = 10;

            foreach (var label in subGraphInfo.Labels)
            {
                var labelMes = MeasureStringWidth(graphics, label.Text, gs.CaptionFont);
                float xLabelPosX = (xStart + xEnd) / 2 - labelMes.Width / 2;
                float labelPosY = yStart + gs.TopPadding / 4 + labelOffsetY;
                graphics.DrawString(label.Text, gs.CaptionFont, gs.TextBrush, xLabelPosX, labelPosY);

                if (label.DrawColorRectangle)
                {
                    using SolidBrush brush = new SolidBrush(GetColor(label.DataIndex));
                    // A 20×10 swatch sits 2 pixels left of the text, vertically centred on it, in
                    // the same palette colour the series got from its DataIndex.
                    graphics.FillRectangle(brush, xLabelPosX - rectWidth - 2, labelPosY - (rectHeight/2) + labelMes.Height / 2 - 2, rectWidth, rectHeight);
                }
                

                labelOffsetY += labelMes.Height + gs.YAxeTextPadding / 4;
                dataIndex++;
            }
        }
        else
        {
            // Without a subgraph, two centred captions show the average minimum and, below it, the
            // absolute minimum from MinMaxAvarageMinimum.
            var absMinText = "Absolutní miminum = " + DoubleUtils.ToGraphString(minMaxAvarageMin.Min);
            var averageMinText = "Průměrné miminum = " + DoubleUtils.ToGraphString(minMaxAvarageMin.AvarageMinimum);
            var absMinMes = MeasureStringWidth(graphics, absMinText, gs.CaptionFont);
            var averageMinMes = MeasureStringWidth(graphics, averageMinText, gs.CaptionFont);
            graphics.DrawString(averageMinText, gs.CaptionFont, gs.TextBrush, (xStart + xEnd) / 2 - averageMinMes.Width / 2, yStart + gs.TopPadding);
            graphics.DrawString(absMinText, gs.CaptionFont, gs.TextBrush, (xStart + xEnd) / 2 - absMinMes.Width / 2, yStart + gs.TopPadding + averageMinMes.Height + gs.YAxeTextPadding);
        }

    }
}
