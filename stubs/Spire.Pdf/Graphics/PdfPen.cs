// Stand-in for Spire.Pdf.Graphics.PdfPen: a pen of one colour.
using System.Drawing;

namespace Spire.Pdf.Graphics
{
    public class PdfPen
    {
        public PdfPen(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
