// Stand-in for TXTextControl.ServerTextControl and its save types: holds a document as plain paragraphs
// and signature fields, and writes it as PDF (A4, one font, the signature fields as form fields) through PDFsharp.
using System;
using System.Collections.Generic;
using System.Globalization;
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

        /// <summary>Starts a paragraph that is a signature field: its name, width and height in points, tab-separated.</summary>
        internal const char SignatureField = '\u0003';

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
                if (paragraph.Length > 0 && paragraph[0] == SignatureField)
                {
                    // The field keeps its place in the text: a box of its size, left as a signature field of the form.
                    var field = paragraph.Substring(1).Split('\t');
                    double w = double.Parse(field[1], CultureInfo.InvariantCulture), h = double.Parse(field[2], CultureInfo.InvariantCulture);
                    if (y + h > bottom) newPage();
                    AddSignatureField(document, page, field[0], new XRect(margin, page.Height.Point - y - h, w, h));
                    y += h;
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

        /// <summary>An unsigned signature field (/FT /Sig) of that name over the rectangle (PDF coordinates), a widget of the page and of the form.</summary>
        private static void AddSignatureField(PdfDocument document, PdfPage page, string name, XRect rect)
        {
            var field = new PdfDictionary(document);
            document.Internals.AddObject(field);
            field.Elements.SetName("/FT", "/Sig");
            field.Elements.SetName("/Type", "/Annot");
            field.Elements.SetName("/Subtype", "/Widget");
            field.Elements.SetString("/T", name);
            field.Elements["/Rect"] = new PdfRectangle(rect);
            field.Elements.SetInteger("/F", 4);
            field.Elements.SetReference("/P", page);

            var annots = page.Elements.GetArray("/Annots");
            if (annots == null)
                page.Elements["/Annots"] = annots = new PdfArray(document);
            annots.Elements.Add(field.Reference);

            var form = document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            if (form == null)
            {
                form = new PdfDictionary(document);
                document.Internals.AddObject(form);
                document.Internals.Catalog.Elements.SetReference("/AcroForm", form);
            }
            var fields = form.Elements.GetArray("/Fields");
            if (fields == null)
                form.Elements["/Fields"] = fields = new PdfArray(document);
            fields.Elements.Add(field.Reference);
        }
    }
}
