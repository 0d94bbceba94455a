// Stands in for dbAutoTrack.PDFWriter.Border (not served): the frame drawn round a table.
using dbAutoTrack.PDFWriter.Graphics;

namespace dbAutoTrack.PDFWriter
{
    public class Border
    {
        public RGBColor LineColor { get; set; } = PDFColor.Black;
        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
        public float LineWidth { get; set; } = 1f;

        public Border() { }

        public Border(float lineWidth, RGBColor lineColor)
        {
            LineWidth = lineWidth;
            LineColor = lineColor;
        }

        public Border(float lineWidth, RGBColor lineColor, LineStyle lineStyle) : this(lineWidth, lineColor)
        {
            LineStyle = lineStyle;
        }
    }
}
