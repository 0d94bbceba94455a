// Stand-in for Spire.Pdf.Fields: the document's form and field borders.
using Spire.Pdf.Graphics;

namespace Spire.Pdf.Fields
{
    /// <summary>The interactive form of a document; present when the PDF has one.</summary>
    public class PdfForm
    {
    }

    public class PdfBorders
    {
        public PdfPen All { get; set; }
    }
}
