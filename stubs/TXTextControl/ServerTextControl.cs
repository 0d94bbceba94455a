// Stand-in for TXTextControl.ServerTextControl and its save types: holds a document as plain paragraphs
// and writes it as PDF (A4, one font) through PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace TXTextControl
{
    public enum BinaryStreamType
    {
        AdobePDF
    }

    public enum StreamType
    {
        AdobePDF
    }

    public class SaveSettings
    {
    }

    public class ServerTextControl : IDisposable
    {
        /// <summary>The paragraphs of the document; "\f" alone starts a new page.</summary>
        internal List<string> Paragraphs = new List<string>();

        public void Create()
        {
            Paragraphs.Clear();
        }

        public void Dispose()
        {
            Paragraphs = null;
        }

        internal byte[] SavePdf()
        {
            // A resolver set by another stand-in (dbAutoTrack.PDFWriter) keeps serving: PDFsharp takes none after use.
            if (GlobalFontSettings.FontResolver == null && GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();

            const double margin = 56;
            var document = new PdfDocument();
            var font = new XFont("Arial", 10);
            PdfPage page = null;
            XGraphics gfx = null;
            double y = 0, lineHeight = 0, width = 0, bottom = 0;

            Action newPage = () =>
            {
                gfx?.Dispose();
                page = document.AddPage();
                gfx = XGraphics.FromPdfPage(page);
                lineHeight = font.GetHeight();
                width = page.Width.Point - 2 * margin;
                bottom = page.Height.Point - margin;
                y = margin;
            };
            newPage();

            foreach (var paragraph in Paragraphs)
            {
                if (paragraph == "\f")
                {
                    newPage();
                    continue;
                }
                foreach (var textLine in paragraph.Replace("\t", "    ").Split('\n'))
                {
                    // Words are laid out left to right and wrapped at the margin.
                    var line = "";
                    foreach (var word in textLine.Split(' '))
                    {
                        var candidate = line.Length == 0 ? word : line + " " + word;
                        if (line.Length > 0 && gfx.MeasureString(candidate, font).Width > width)
                        {
                            if (y + lineHeight > bottom) newPage();
                            gfx.DrawString(line, font, XBrushes.Black, margin, y, XStringFormats.TopLeft);
                            y += lineHeight;
                            candidate = word;
                        }
                        line = candidate;
                    }
                    if (y + lineHeight > bottom) newPage();
                    gfx.DrawString(line, font, XBrushes.Black, margin, y, XStringFormats.TopLeft);
                    y += lineHeight;
                }
            }
            gfx.Dispose();

            using (var ms = new MemoryStream())
            {
                document.Save(ms, false);
                return ms.ToArray();
            }
        }
    }
}
