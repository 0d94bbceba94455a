using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
            var result = (List<object>)PrintDocument.Print("e@sport", null, null, EPrintUtils.Modelo, layout, ResultType.Stream);

            string text = PdfText((byte[])Assert.Single(result));
            Assert.Contains("200000193", text);
            Assert.Contains("40.00", text.Replace(',', '.'));
        }

        private static string PdfText(byte[] pdf)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, pdf);
            using (var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + path + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                File.Delete(path);
                return text;
            }
        }
    }
}
