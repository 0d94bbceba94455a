// Stands in for dbAutoTrack.PDFWriter.PDFFont (not served): a font for tables and text, drawn through PDFsharp.
using System.Drawing;
using PdfSharp.Drawing;

namespace dbAutoTrack.PDFWriter
{
    public class PDFFont
    {
        public string Name { get; set; }
        public float Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Embed { get; set; }

        public PDFFont(Font font, bool embed)
        {
            Name = font.Name;
            Size = font.Size;
            Bold = font.Bold;
            Italic = font.Italic;
            Embed = embed;
        }

        public PDFFont(string name, float size, bool bold = false, bool italic = false)
        {
            Name = name;
            Size = size;
            Bold = bold;
            Italic = italic;
        }

        internal XFont ToXFont(float size)
        {
            SystemFontResolver.Register();
            var style = (Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
            return new XFont(Name ?? "Arial", size > 0 ? size : 10, style);
        }
    }
}
