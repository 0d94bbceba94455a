// Stands in for dbAutoTrack.PDFWriter.Page and Document (not served): pages drawn through PDFGraphics and
// written out as a PDF by PDFsharp.
using System.Collections.Generic;
using System.IO;
using dbAutoTrack.PDFWriter.Form;
using dbAutoTrack.PDFWriter.Graphics;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace dbAutoTrack.PDFWriter
{
    public class Page
    {
        private PDFGraphics graphics;
        internal readonly List<PdfField> NewFields = new List<PdfField>();
        internal PdfSharp.Pdf.PdfPage Source;
        internal PDFEditor Editor;
        internal int Index;

        public Page(float width, float height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>A page of a standard size (A4 595x842, A5 420x595, Letter 612x792 points), turned for landscape.</summary>
        public Page(PageSize size, PageOrientation orientation = PageOrientation.Portrait)
        {
            float w = size == PageSize.A5 || size == PageSize.PageA5 ? 420 : size == PageSize.Letter ? 612 : 595;
            float h = size == PageSize.A5 || size == PageSize.PageA5 ? 595 : size == PageSize.Letter ? 792 : 842;
            Width = orientation == PageOrientation.Landscape ? h : w;
            Height = orientation == PageOrientation.Landscape ? w : h;
        }

        internal Page(PDFEditor editor, PdfSharp.Pdf.PdfPage source, int index)
        {
            Editor = editor;
            Source = source;
            Index = index;
            Width = (float)source.Width.Point;
            Height = (float)source.Height.Point;
        }

        public float Width { get; private set; }
        public float Height { get; private set; }

        public PDFGraphics Graphics => graphics ?? (graphics = CreateGraphics());

        protected virtual PDFGraphics CreateGraphics() => new PDFGraphics(this);

        public void SetPageSize(float width, float height)
        {
            Width = width;
            Height = height;
            if (Source != null)
            {
                Source.Width = XUnit.FromPoint(width);
                Source.Height = XUnit.FromPoint(height);
            }
        }

        /// <summary>Writes what was drawn since the last save onto the page read from the PDF.</summary>
        internal void Flush(PdfDocument document)
        {
            Render(document, Source);
            graphics?.Steps.Clear();
            NewFields.Clear();
        }

        /// <summary>Runs what was drawn on this page onto the PDFsharp page, and writes its new form fields.</summary>
        internal void Render(PdfDocument document, PdfSharp.Pdf.PdfPage target)
        {
            if (graphics != null && graphics.Steps.Count > 0)
            {
                using (var g = XGraphics.FromPdfPage(target, XGraphicsPdfPageOptions.Append))
                    foreach (var step in graphics.Steps)
                        step(g);
            }
            foreach (var field in NewFields)
                field.Write(document, target);
        }
    }

    public class PageCollection : List<Page> { }

    public class Document
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Creator { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string LicenseKey { get; set; }
        public bool Compress { get; set; } = true;
        public PageCollection Pages { get; } = new PageCollection();

        /// <summary>Nothing stays open: the PDF is written by Generate.</summary>
        public void Close() { }

        public byte[] Generate()
        {
            using (var ms = new MemoryStream())
            {
                Generate(ms);
                return ms.ToArray();
            }
        }

        public void Generate(Stream stream)
        {
            var doc = new PdfDocument();
            doc.Info.Title = Title ?? "";
            doc.Info.Author = Author ?? "";
            doc.Info.Creator = Creator ?? "";
            doc.Info.Subject = Subject ?? "";
            doc.Info.Keywords = Keywords ?? "";
            doc.Options.CompressContentStreams = Compress;
            foreach (var page in Pages)
            {
                var target = doc.AddPage();
                target.Width = XUnit.FromPoint(page.Width);
                target.Height = XUnit.FromPoint(page.Height);
                page.Render(doc, target);
            }
            doc.Save(stream, false);
        }
    }
}
