/*
 * Declares PdfHelper, a class with no members, in the DocumentSigner namespace.
 */
using iTextSharp.text.pdf;

namespace ESPORT.BLL.Utils.DocumentSigner
{
    public class PdfHelper
    {
    }
}
