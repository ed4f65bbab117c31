/*
 * Holds a chart's drawing parameters as public mutable fields: pixel paddings, label counts and
 * spacings, a number format, and GDI+ brushes, pens and fonts. Copy builds a new instance and
 * assigns every field from this one. The brushes, pens and fonts are reference types, so a copy
 * shares the same objects with the original.
 */
using System.Drawing;

namespace EvolutionaryComputing.GUI.Graph
{
    public class GraphSettings
    {
        /// <summary>
        /// Fields are listed by hand, so a field added to the class stays at its default in copies
        /// unless it is also added here.
        /// </summary>
        public GraphSettings Copy()
        {
            return new GraphSettings()
            {
                _offsetX = _offsetX,
                YLabelsCount = YLabelsCount,
                XLabelsCount = XLabelsCount,

                LeftPadding = LeftPadding,
                RightPadding = RightPadding,
                TopPadding = TopPadding,
                BottomPadding = BottomPadding,

                AxesPadding = AxesPadding,
                YAxeTextPadding = YAxeTextPadding,

                GraphPadding = GraphPadding,
                XLabelSpacing = XLabelSpacing,
                YLabelSpacing = YLabelSpacing,
                DoubleFormatString = DoubleFormatString,

                TextBrush = TextBrush,
                AxesPen = AxesPen,
                BarPen = BarPen,
                HorizontalLinesPen = HorizontalLinesPen,
                StringValueFont = StringValueFont,
                StringAxeFont = StringAxeFont,
                CaptionFont = CaptionFont,

                BackGroundColor = BackGroundColor
            };
        }

        public int _offsetX = 50;

        /// <summary>
        /// GraphInfoCreator uses YLabelsCount as the number of Y labels and XLabelsCount as the
        /// upper limit on X label steps.
        /// </summary>
        public int YLabelsCount = 10;
        public int XLabelsCount = 10;

        public int LeftPadding = 10;
        public int RightPadding = 10;
        public int TopPadding = 10;
        public int BottomPadding = 30;

        public int AxesPadding = 10;
        public int YAxeTextPadding = 10;

        public int GraphPadding = 2;

        public int XLabelSpacing = 50;
        public int YLabelSpacing = 20;

        /// <summary>
        /// Custom .NET format with up to three decimals and trailing zeros dropped, e.g. 2.50 gives
        /// "2.5".
        /// </summary>
        public string DoubleFormatString = "0.###";

        public Brush TextBrush = Brushes.Black;

        /// <summary>
        /// Every new GraphSettings creates its own pens and fonts, while Copy shares the existing
        /// ones.
        /// </summary>
        public Pen AxesPen = new Pen(Brushes.Black, 1);
        public Pen BarPen = new Pen(Brushes.Gray, 1);
        public Pen HorizontalLinesPen = new Pen(Brushes.LightGray, 0.5f);

        public Font StringValueFont = new Font(new FontFamily("Arial"), 8);

        public Font StringAxeFont = new Font(new FontFamily("Arial"), 10);
        public Font CaptionFont = new Font(new FontFamily("Arial"), 10);

        public Brush BackGroundColor = Brushes.White;
    }
}
