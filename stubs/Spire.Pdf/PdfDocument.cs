// Stand-in for Spire.Pdf.PdfDocument and PdfPageBase: a PDF loaded from bytes, its pages, text search
// on a page and saving. PDFsharp holds the document that is changed; PdfPig reads the text positions.
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;
using PdfSharp.Pdf.IO;
using PdfSharp.Snippets.Font;
using Spire.Pdf.Collections;
using Spire.Pdf.Fields;
using Spire.Pdf.General.Find;

namespace Spire.Pdf
{
    /// <summary>
    /// LoadFromBytes reads the bytes twice: PDFsharp opens them for changes and PdfPig reads the
    /// letter positions. Each PdfPageBase pairs the two views of one page. Form only tells whether
    /// the catalog has an /AcroForm.
    /// </summary>
    public class PdfDocument
    {
        internal PdfSharp.Pdf.PdfDocument Document;

        public bool AllowCreateForm { get; set; }

        public PdfForm Form { get; private set; }

        public PdfPageCollection Pages { get; } = new PdfPageCollection();

        public void LoadFromBytes(byte[] bytes)
        {
            // Text replacement may draw text: fonts come from PDFsharp's own set where the system has none.
            if (GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
            Document = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
            Form = Document.Internals.Catalog.Elements.ContainsKey("/AcroForm") ? new PdfForm() : null;
            var text = UglyToad.PdfPig.PdfDocument.Open(bytes);
            Pages.Clear();
            for (int i = 0; i < Document.PageCount; i++)
                Pages.Add(new PdfPageBase(Document.Pages[i], text.GetPage(i + 1), i));
        }

        public void SaveToStream(Stream stream)
        {
            Document.Save(stream, false);
        }
    }

    public class PdfPageBase
    {
        internal readonly PdfSharp.Pdf.PdfPage Page;
        private readonly UglyToad.PdfPig.Content.Page _text;
        private readonly int _index;

        internal PdfPageBase(PdfSharp.Pdf.PdfPage page, UglyToad.PdfPig.Content.Page text, int index)
        {
            Page = page;
            _text = text;
            _index = index;
        }

        /// <summary>Finds every occurrence of text on the page; bounds in points from the top-left corner.</summary>
        public PdfTextFindCollection FindText(string text, TextFindParameter parameter)
        {
            var letters = _text.Letters;
            var content = string.Concat(System.Linq.Enumerable.Select(letters, l => l.Value));
            // Only TextCaseInsensitive, the same value as IgnoreCase, changes matching. WholeWord
            // matches any substring, like None, where Spire keeps only whole words.
            var comparison = parameter == TextFindParameter.TextCaseInsensitive ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal;
            var finds = new List<PdfTextFind>();
            int at = 0, pos;
            while (!string.IsNullOrEmpty(text) && (pos = content.IndexOf(text, at, comparison)) >= 0)
            {
                finds.Add(new PdfTextFind(this, _index, Bounds(letters, pos, text.Length)));
                at = pos + text.Length;
            }
            return new PdfTextFindCollection { Finds = finds.ToArray() };
        }

        // One rectangle per line the match runs over.
        private List<System.Drawing.RectangleF> Bounds(IReadOnlyList<UglyToad.PdfPig.Content.Letter> letters, int start, int length)
        {
            var result = new List<System.Drawing.RectangleF>();
            double height = _text.Height;
            double left = 0, right = 0, top = 0, bottom = 0, baseline = double.NaN;
            for (int i = start; i < start + length; i++)
            {
                var box = letters[i].GlyphRectangle;
                if (i > start && letters[i].StartBaseLine.Y != baseline)
                {
                    result.Add(new System.Drawing.RectangleF((float)left, (float)(height - top), (float)(right - left), (float)(top - bottom)));
                    baseline = double.NaN;
                }
                if (double.IsNaN(baseline))
                {
                    baseline = letters[i].StartBaseLine.Y;
                    left = box.Left; right = box.Right; top = box.Top; bottom = box.Bottom;
                }
                left = System.Math.Min(left, box.Left); right = System.Math.Max(right, box.Right);
                top = System.Math.Max(top, box.Top); bottom = System.Math.Min(bottom, box.Bottom);
            }
            result.Add(new System.Drawing.RectangleF((float)left, (float)(height - top), (float)(right - left), (float)(top - bottom)));
            return result;
        }
    }
}
