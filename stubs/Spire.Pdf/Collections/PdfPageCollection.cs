// Stand-in for Spire.Pdf.Collections.PdfPageCollection: the pages of a loaded document, in order.
using System.Collections.Generic;

namespace Spire.Pdf.Collections
{
    public class PdfPageCollection : List<PdfPageBase>
    {
    }
}
