/*
 * Prints sample documents through PrintDocument.Print in several layouts and result types, and
 * checks each returned PDF by extracting its text with the pdftotext command. Each test passes a
 * JSON document, either the sample model or a copy whose total is changed to 123.45, and for some
 * layouts a TX or HTML template. It then asserts that the returned list holds one PDF per
 * document, holding that document's number and total. PdfText writes the bytes to a temporary file
 * and reads pdftotext's standard output, so the tool has to be on the path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Shared.Printing.ClassLibrary1;
using Shared.Printing.EPrint.Interfaces;
using Shared.Printing.EPrint.Print;
using Xunit;

namespace ESPORT.Tests
{
    public class PrintingTests
    {
        [Theory]
        [InlineData(DocumentType.Predefinido)]
        [InlineData(DocumentType.Empresarial)]
        [InlineData(DocumentType.Internacional)]
        [InlineData(DocumentType.Profissional)]
        [InlineData(DocumentType.ClassicoA5)]
        [InlineData(DocumentType.Talao60mm)]
        [InlineData(DocumentType.Talao75mm)]
        [InlineData(DocumentType.Talao80mm)]
        [InlineData(DocumentType.ClassicoTalaoGaltaLor)]
        [InlineData(DocumentType.ClassicoA4Galtalor)]
        [InlineData(DocumentType.ClassicoA5Galtalor)]
        public void AnIssuedDocumentPrintsAsAPdfHoldingItsNumberAndTotal(DocumentType layout)
        {
            // With no template and ResultType.Stream, the result list is expected to hold a single
            // byte array, which Assert.Single both checks and returns.
            var result = (List<object>)PrintDocument.Print("e@sport", null, null, EPrintUtils.Modelo, layout, ResultType.Stream);

            string text = PdfText((byte[])Assert.Single(result));
            Assert.Contains("200000193", text);
            // Commas become dots so the total matches whether it is printed as 40,00 or 40.00.
            Assert.Contains("40.00", text.Replace(',', '.'));
        }

        // The sample document with a total of its own, so the total found comes from the data.
        private static readonly string Documento = EPrintUtils.Modelo.Replace("\"totalDocumento\":40.0", "\"totalDocumento\":123.45");

        [Theory]
        // Personalizado merges each document into the TX model; OutrosModelos merges the JSON as it stands;
        // Voucher likewise, as Base64 (Vouchers.PrintVoucher with the template in vou_blob).
        [InlineData(DocumentType.Personalizado, ResultType.ByteArray)]
        [InlineData(DocumentType.OutrosModelos, ResultType.Stream)]
        [InlineData(DocumentType.Voucher, ResultType.Base64)]
        public void ADocumentMergedIntoATxTemplatePrintsAsAPdfHoldingItsNumberAndTotal(DocumentType layout, ResultType resultType)
        {
            // UTF-16 bytes of a two-line template whose «...» fields are filled from the
            // document's numeroDocumento and DocumentFooter.totalDocumento.
            byte[] txModel = Encoding.Unicode.GetBytes("Documento «numeroDocumento»\nTotal «DocumentFooter.totalDocumento»");
            // Unlike the plain layouts, this passes the temporary folder as the third argument and
            // the TX model as the last, with no HTML model.
            var result = (List<object>)PrintDocument.Print("e@sport", null, Path.GetTempPath(), Documento, layout, resultType, null, txModel);

            object pdf = Assert.Single(result);
            // Base64 results come back as a string and are decoded; ByteArray and Stream results
            // already come back as byte arrays.
            AssertNumberAndTotal(pdf as byte[] ?? Convert.FromBase64String((string)pdf));
        }

        // Two documents merged into the TX model: each PDF holds its own document's number and not the other's.
        [Fact]
        public void EachDocumentMergedIntoATxTemplatePrintsAsItsOwnPdf()
        {
            byte[] txModel = Encoding.Unicode.GetBytes("Documento «numeroDocumento»");
            // Joins two JSON arrays into one: TrimEnd drops the first array's closing bracket and
            // Substring(1) drops the second's opening one. For example, "[A]" and "[B]" become
            // "[A,B]", with the second copy renumbered to 200000194.
            string documentos = Documento.TrimEnd(']') + "," + Documento.Replace("200000193", "200000194").Substring(1);
            var result = (List<object>)PrintDocument.Print("e@sport", null, Path.GetTempPath(), documentos, DocumentType.Personalizado, ResultType.ByteArray, null, txModel);

            // One PDF per document, in input order, so the first must be 200000193 and the second
            // 200000194.
            Assert.Equal(2, result.Count);
            string first = PdfText((byte[])result[0]), second = PdfText((byte[])result[1]);
            Assert.Contains("200000193", first);
            Assert.DoesNotContain("200000194", first);
            Assert.Contains("200000194", second);
            Assert.DoesNotContain("200000193", second);
        }

        [Theory]
        // Both read the PDF's bytes: PdfGenerator asks PDF in Base64, Documents asks Personalizado as a Stream.
        [InlineData(DocumentType.PDF, ResultType.Base64)]
        [InlineData(DocumentType.Personalizado, ResultType.Stream)]
        public void ADocumentInAnHtmlModelPrintsAsPdfBytesHoldingItsNumberAndTotal(DocumentType layout, ResultType resultType)
        {
            // The HTML model marks its header, detail and footer with comment markers; REPEAT
            // blocks are repeated per detail line or VAT rate, and #field# names are replaced by
            // document values.
            string html = "<html><body><!--HEADER--><h1>Documento #numeroDocumento#</h1><!--END_HEADER-->"
                + "<!--DETAIL--><table><!--REPEAT_DETAIL--><tr><td>#descricao#</td><td>#valor#</td></tr><!--END_REPEAT_DETAIL--></table><!--END_DETAIL-->"
                + "<!--FOOTER--><table><!--REPEAT_IVA--><tr><td>#descricaoIva#</td></tr><!--END_REPEAT_IVA--></table><p>Total #totalDocumento#</p><!--END_FOOTER--></body></html>";
            var result = (List<object>)PrintDocument.Print("e@sport", null, null, Documento, layout, resultType, html);

            byte[] pdf = (byte[])Assert.Single(result);
            AssertNumberAndTotal(pdf);
            // One VAT row per rate, each with its own description: the exempt one and the 23% one.
            string text = PdfText(pdf);
            Assert.Contains("0,00", text);
            Assert.Contains("23,00", text);
        }

        /// <summary>
        /// Shared check for the 123.45 document; the comma-to-dot swap accepts either decimal
        /// separator.
        /// </summary>
        private static void AssertNumberAndTotal(byte[] pdf)
        {
            string text = PdfText(pdf);
            Assert.Contains("200000193", text);
            Assert.Contains("123.45", text.Replace(',', '.'));
        }

        /// <summary>
        /// Internal so other test classes in the assembly can reuse it. The "-" argument makes
        /// pdftotext write the text to standard output instead of a file.
        /// </summary>
        internal static string PdfText(byte[] pdf)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, pdf);
            // RedirectStandardOutput requires UseShellExecute to be false, and the path is quoted
            // so a temporary folder with spaces still works.
            using (var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + path + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Reading the whole output before WaitForExit keeps the child from blocking on a
                // full output pipe.
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                File.Delete(path);
                return text;
            }
        }
    }
}
