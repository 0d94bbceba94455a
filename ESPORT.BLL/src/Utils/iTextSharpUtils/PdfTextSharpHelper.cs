/*
 * Joins, splits and stamps PDFs held as byte arrays using iTextSharp. MergePdfs copies every page
 * of each input, in order, into one document. SplitPdfs cuts one document into chunks of a fixed
 * page count, and InsertImage draws one image at given spots on chosen pages. Each method reads
 * the output bytes only after closing its document or stamper, because the output is incomplete
 * until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using iTextSharp.text.pdf;


namespace ESPORT.BLL.Utils.iTextSharpUtils
{
    public class PdfTextSharpHelper
    {
        public byte[] MergePdfs(IEnumerable<byte[]> files)
        {
            if (files == null)
                return null;

            // A single file is returned as the same array without being parsed. The files sequence
            // is enumerated up to three times, so a lazy sequence is re-run each time.
            if (files.Count() == 1)
                return files.First();

            using (MemoryStream stream = new MemoryStream())
            {
                using (iTextSharp.text.Document document = new iTextSharp.text.Document())
                {
                    using (PdfCopy copy = new PdfCopy(document, stream))
                    {
                        document.Open();

                        foreach (byte[] file in files)
                        {
                            var reader = new PdfReader(file);
                            for (int i = 1; i <= reader.NumberOfPages; i++)
                                copy.AddPage(copy.GetImportedPage(reader, i));
                        }
                    }
                }
                // Read after copy and document are disposed, because closing them writes the final
                // structure of the merged PDF.
                return stream.ToArray();
            }
        }

        public IEnumerable<byte[]> SplitPdfs(byte[] file, int pagesInFile)
        {
            if (file == null)
                return null;

            List<byte[]> pdfs = new List<byte[]>();

            using (PdfReader reader = new PdfReader(file))
            {
                // Every chunk's document is created with the first page's size and rotation.
                iTextSharp.text.Document document = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
                MemoryStream memoryStream = new MemoryStream();
                PdfCopy copy = new PdfCopy(document, memoryStream);
                document.Open();

                for (var i = 0; i < reader.NumberOfPages; i++)
                {
                    // Starts a new chunk at each multiple of pagesInFile: 5 pages with pagesInFile
                    // 2 give pages 1–2, 3–4 and 5. A pagesInFile of 0 throws DivideByZeroException
                    // once a second page exists.
                    if (i > 0 && (i % pagesInFile) == 0)
                    {
                        document.Close();
                        pdfs.Add(memoryStream.ToArray());

                        document = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
                        memoryStream = new MemoryStream();
                        copy = new PdfCopy(document, memoryStream);
                        document.Open();
                    }
                    copy.AddPage(copy.GetImportedPage(reader, i + 1));
                }

                document.Close();
                pdfs.Add(memoryStream.ToArray());
                memoryStream.Dispose();
            }

            return pdfs;
        }

        public byte[] InsertImage(byte[] file, byte[] byteImage, Dictionary<int, List<RectangleF>> bounds, System.Drawing.Size imageSize)
        {
            byte[] finalPdf = null;
            using (var reader = new PdfReader(file))
            {
                var numberOfPages = reader.NumberOfPages;
                using (var finalpdfMemoryStream = new MemoryStream())
                {
                    var stamper = new PdfStamper(reader, finalpdfMemoryStream);

                    var instace = iTextSharp.text.Image.GetInstance(byteImage);
                    foreach (var bound in bounds)
                    {
                        // Keys are 0-based page indexes; a key equal to or above the page count is
                        // skipped.
                        if (bound.Key < numberOfPages)
                        {
                            var size = reader.GetPageSize(bound.Key + 1);

                            var content = stamper.GetOverContent(bound.Key + 1);

                            foreach (var item in bound.Value)
                            {
                                // Measures Y from the page top and subtracts a further 25: on an
                                // 842-high page, Y 100 gives 717.
                                var height = size.Height - item.Y - 25;
                                instace.SetAbsolutePosition(item.X, height);
                                // The one Image instance is repositioned and rescaled before each
                                // AddImage; ScaleToFit keeps its aspect ratio within imageSize.
                                instace.ScaleToFit(imageSize.Width, imageSize.Height);

                                content.AddImage(instace);
                            }
                        }
                    }
                    stamper.Close();
                    finalPdf = finalpdfMemoryStream.ToArray();
                }
            }

            return finalPdf;
        }
    }

}
