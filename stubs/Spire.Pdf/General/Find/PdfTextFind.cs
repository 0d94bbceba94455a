// Stand-in for Spire.Pdf.General.Find: the result of a text search and replacing the text found.
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;

namespace Spire.Pdf.General.Find
{
    /// <summary>
    /// Replacement paints each found line's rectangle in backColor and draws newValue over it in
    /// Arial at 80% of its height. The old text stays beneath in the page content, and the unicode
    /// flag is ignored.
    /// </summary>
    public enum TextFindParameter
    {
        None,
        WholeWord,
        IgnoreCase,
        TextCaseInsensitive = IgnoreCase
    }

    public class PdfTextFindCollection
    {
        public PdfTextFind[] Finds { get; set; }
    }

    public class PdfTextFind
    {
        private readonly PdfPageBase _page;

        internal PdfTextFind(PdfPageBase page, int pageIndex, List<RectangleF> bounds)
        {
            _page = page;
            SearchPageIndex = pageIndex;
            TextBounds = bounds;
        }

        public int SearchPageIndex { get; }

        public List<RectangleF> TextBounds { get; }

        public void ApplyRecoverString(string newValue, Color backColor)
        {
            ApplyRecoverString(newValue, backColor, false);
        }

        /// <summary>Covers the text found with backColor and writes newValue in its place.</summary>
        public void ApplyRecoverString(string newValue, Color backColor, bool unicode)
        {
            using (var gfx = XGraphics.FromPdfPage(_page.Page, XGraphicsPdfPageOptions.Append))
            {
                var brush = new XSolidBrush(XColor.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B));
                foreach (var r in TextBounds)
                {
                    gfx.DrawRectangle(brush, r.X, r.Y, r.Width, r.Height);
                    if (!string.IsNullOrEmpty(newValue))
                        gfx.DrawString(newValue, new XFont("Arial", r.Height * 0.8), XBrushes.Black, new XRect(r.X, r.Y, r.Width, r.Height), XStringFormats.CenterLeft);
                }
            }
        }
    }
}
