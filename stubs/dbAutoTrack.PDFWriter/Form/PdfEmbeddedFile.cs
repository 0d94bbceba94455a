// Stands in for dbAutoTrack.PDFWriter's embedded file (not served): files attached to a PDF, read through PDFsharp.
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace dbAutoTrack.PDFWriter.Form
{
    public class PdfEmbeddedFile
    {
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public byte[] Bytes { get; set; }

        /// <summary>The files of the catalog's /Names /EmbeddedFiles tree.</summary>
        internal static IEnumerable<PdfEmbeddedFile> Read(PdfDocument document)
        {
            var tree = document.Internals.Catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/EmbeddedFiles");
            var result = new List<PdfEmbeddedFile>();
            Walk(tree, result);
            return result;
        }

        private static void Walk(PdfDictionary node, List<PdfEmbeddedFile> result)
        {
            if (node == null) return;
            var names = node.Elements.GetArray("/Names");
            if (names != null)
            {
                for (int i = 0; i + 1 < names.Elements.Count; i += 2)
                {
                    var spec = names.Elements.GetDictionary(i + 1);
                    var stream = spec?.Elements.GetDictionary("/EF")?.Elements.GetDictionary("/F");
                    if (stream?.Stream == null) continue;
                    result.Add(new PdfEmbeddedFile
                    {
                        FileName = spec.Elements.GetString("/UF") is string uf && uf.Length > 0 ? uf : spec.Elements.GetString("/F"),
                        MimeType = stream.Elements.GetName("/Subtype")?.TrimStart('/').Replace("#2F", "/"),
                        Bytes = stream.Stream.UnfilteredValue,
                    });
                }
            }
            var kids = node.Elements.GetArray("/Kids");
            if (kids != null)
                for (int i = 0; i < kids.Elements.Count; i++)
                    Walk(kids.Elements.GetDictionary(i), result);
        }
    }
}
