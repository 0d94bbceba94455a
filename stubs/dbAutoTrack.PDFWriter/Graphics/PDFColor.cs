// Stands in for dbAutoTrack.PDFWriter.Graphics.PDFColor and RGBColor (not served): colours handed on to PDFsharp.
using System.Drawing;
using PdfSharp.Drawing;

namespace dbAutoTrack.PDFWriter.Graphics
{
    public class RGBColor
    {
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public RGBColor(int r, int g, int b) : this(r, g, b, 255) { }

        protected RGBColor(int r, int g, int b, int a)
        {
            R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a;
        }

        public bool IsTransparent => A == 0;

        internal XColor ToXColor() => XColor.FromArgb(A, R, G, B);

        public static implicit operator RGBColor(Color c) => new PDFColor(c);
    }

    public class PDFColor : RGBColor
    {
        public PDFColor(int r, int g, int b) : base(r, g, b) { }
        public PDFColor(Color c) : base(c.R, c.G, c.B, c.A) { }

        public static PDFColor Black => new PDFColor(Color.Black);
        public static PDFColor White => new PDFColor(Color.White);
        public static PDFColor Transparent => new PDFColor(Color.Transparent);
        public static PDFColor Gainsboro => new PDFColor(Color.Gainsboro);
        public static PDFColor WhiteSmoke => new PDFColor(Color.WhiteSmoke);
        public static PDFColor LightGray => new PDFColor(Color.LightGray);
        public static PDFColor Gray => new PDFColor(Color.Gray);
        public static PDFColor DarkGray => new PDFColor(Color.DarkGray);
        public static PDFColor Red => new PDFColor(Color.Red);
        public static PDFColor Blue => new PDFColor(Color.Blue);
    }
}
