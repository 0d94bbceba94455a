/*
 * Turns HTML into PDF bytes with NReco's HtmlToPdfConverter, and merges or splits PDFs held as
 * base64 strings with PDFEditor. The two HTML methods share the same setup. ConvertHtmlToPdfAsFile
 * writes the result to disk, and ConvertHtmlToPdfAsStream returns the raw bytes. MergePDF and
 * SplitPDF follow the same round trip: base64 is decoded into a MemoryStream and read by a
 * PDFEditor, pages are copied into a new document, and that document is saved to a MemoryStream
 * and re-encoded as base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
///https://www.nuget.org/packages/dbAutoTrack.PDFWriter
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;


namespace Shared.Printing.ClassLibrary1
{
    public static class PDFItextSharp
    {
        /// <summary>
        /// Page height and width are set only when a value is supplied; otherwise the converter
        /// keeps its own page size. File.WriteAllBytes creates the file or overwrites an existing
        /// one at _fileName.
        /// </summary>
        public static void ConvertHtmlToPdfAsFile(string _fileName, string _htmlData, float? pageHeight = null, float? pageWidth = null)
        {
            var htmlToPdf = new NReco.PdfGenerator.HtmlToPdfConverter();
            if (pageHeight.HasValue)
            {
                htmlToPdf.PageHeight = pageHeight;
            }
            if (pageWidth.HasValue)
            {
                htmlToPdf.PageWidth = pageWidth;
            }

            var pdfBytes = htmlToPdf.GeneratePdf(_htmlData);
            File.WriteAllBytes(_fileName, pdfBytes);
        }

        /// <summary>
        /// Performs the same conversion as ConvertHtmlToPdfAsFile, but hands the PDF bytes back to
        /// the caller instead of writing a file.
        /// </summary>
        public static byte[] ConvertHtmlToPdfAsStream(string _fileName, string _htmlData, float? pageHeight = null, float? pageWidth = null)
        {
            var htmlToPdf = new NReco.PdfGenerator.HtmlToPdfConverter();
            if (pageHeight.HasValue)
            {
                htmlToPdf.PageHeight = pageHeight;
            }
            if (pageWidth.HasValue)
            {
                htmlToPdf.PageWidth = pageWidth;
            }

            return htmlToPdf.GeneratePdf(_htmlData);
        }

        /// <summary>
        /// Each list entry must be a whole PDF in base64, and invalid base64 makes
        /// Convert.FromBase64String throw FormatException. Pages are appended in list order. Inputs
        /// of 2 and 3 pages give a 5-page result in which pages 1-2 come from the first entry.
        /// </summary>
        public static string MergePDF(List<string> FilesToMerge)
        {
            var MergedFile = new PDFEditor();
            MergedFile.CreateNewDocument();
            MergedFile.Creator = "e@Sport";
            MergedFile.LicenseKey = "YOUR-LICENSE-KEY";
            foreach (string file in FilesToMerge)
            {
                MemoryStream stmFileToMerge = new MemoryStream(Convert.FromBase64String(file));
                //Reset stream position to enable further use.
                stmFileToMerge.Position = 0;
                //Fill Loaded PDF To Page
                PDFEditor operatedPdf = new PDFEditor();
                operatedPdf.ReadPdf(stmFileToMerge);
                // PDFEditor numbers pages from 1, so the loop runs from 1 to Count inclusive.
                for (int iPageNo = 1; iPageNo <= operatedPdf.Pages.Count; iPageNo++)
                {
                    Page page = operatedPdf.GetPage(iPageNo);
                    MergedFile.AddPage(page);
                }
            }

            MemoryStream stmMergedFile = new MemoryStream();
            MergedFile.SavePDF(stmMergedFile);
            //Reset stream position to enable further use.
            stmMergedFile.Position = 0;
            // The buffer is sized to the whole saved stream, so one Read copies the full merged
            // PDF before it is encoded.
            byte[] data_MergedFile = new byte[stmMergedFile.Length];
            stmMergedFile.Read(data_MergedFile, 0, data_MergedFile.Length);
            return Convert.ToBase64String(data_MergedFile);
        }

        /// <summary>
        /// Produces one base64 PDF per input page, in page order. A 3-page input gives a list of
        /// three single-page documents.
        /// </summary>
        public static List<string> SplitPDF(string FileToSplit)
        {
            List<string> listFileToReturn = new List<string>();
            MemoryStream stmFile = new MemoryStream(Convert.FromBase64String(FileToSplit));
            //Reset stream position to enable further use.
            stmFile.Position = 0;
            //Fill Loaded PDF To Page
            PDFEditor operatedPdf = new PDFEditor();
            operatedPdf.ReadPdf(stmFile);
            for (int iPageNo = 1; iPageNo <= operatedPdf.Pages.Count; iPageNo++)
            {
                // A new editor is created for each page so that every output document holds
                // exactly one page.
                PDFEditor pdfOut = new PDFEditor();
                pdfOut.CreateNewDocument();
                pdfOut.Creator = "e@Sport";
                pdfOut.LicenseKey = "YOUR-LICENSE-KEY";
                Page page = operatedPdf.GetPage(iPageNo);
                pdfOut.AddPage(page);

                MemoryStream stmFileOut = new MemoryStream();
                pdfOut.SavePDF(stmFileOut);
                //Reset stream position to enable further use.
                stmFileOut.Position = 0;
                byte[] data_stmFileOut = new byte[stmFileOut.Length];
                stmFileOut.Read(data_stmFileOut, 0, data_stmFileOut.Length);

                listFileToReturn.Add(Convert.ToBase64String(data_stmFileOut));
            }

            return listFileToReturn;
        }
    }
}
