/*
 * Covers three contract paths. The first maps a requested language to a supported culture. The
 * second runs the PDF jobs that sign a contract or tick its consents when they get only a file
 * path. The third is the preview-then-create flow served by the web host. The web test stores a
 * chain of linked rows, builds its JSON by hand and reads each reply as a ContractResult. A
 * finally block then deletes those rows, each row before the rows its ids point at.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Xunit;

namespace ESPORT.Tests
{
    /// <summary>
    /// Every test class in the "web" collection shares one WebHost, which xUnit passes to the
    /// constructor. The tests in that collection run one after another, not in parallel.
    /// </summary>
    [Collection("web")]
    public class ContractsTests
    {
        private readonly WebHost host;

        public ContractsTests(WebHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// English resolves to British English. An unsupported code and a missing language both
        /// fall back to European Portuguese.
        /// </summary>
        [Theory]
        [InlineData("en-US", "en-GB")]
        [InlineData("xx-XX", "pt-PT")]
        [InlineData(null, "pt-PT")]
        public void TheRequestedLanguageResolvesToASupportedCulture(string requested, string culture)
        {
            Assert.Equal(culture, new GeneralInputParameters { Language = requested }.Language);
        }

        // A contract PDF read from its file (no bytes given) is closed again by each job that reads it, whether the job
        // refuses it for lacking the client's signature placeholder or ticks its consents, so the file can be opened alone.
        [Fact]
        public void A_contract_pdf_read_from_its_file_is_left_closed_by_the_signature_and_consent_jobs()
        {
            // Builds a one-page PDF with one line of text and no signature placeholder. It is
            // written to a temp file so the jobs below get only its path, with null bytes.
            var doc = new dbAutoTrack.PDFWriter.Document();
            var page = new dbAutoTrack.PDFWriter.Page(dbAutoTrack.PDFWriter.PageSize.A4);
            page.Graphics.DrawString(60, 600, "Contrato de adesao", null, new dbAutoTrack.PDFWriter.PDFFont("Arial", 10), 10);
            doc.Pages.Add(page);
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, doc.Generate());
            try
            {
                var generator = new ESPORT.BLL.Contracts.PdfGenerator();
                // Opening with FileShare.None throws an IOException while any handle to the file
                // is still open. So each call proves that the job before it released the file,
                // even when that job threw.
                Action closed = () => new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
                using (var image = new Bitmap(120, 40))
                    Assert.Equal("Assinatura não encontrada no ficheiro PDF.", Assert.Throws<Exception>(() => generator.SetDocumentSignatureImage(null, path, image)).Message);
                closed();
                // The job that signs and fills the health questionnaire fields refuses the same
                // file with the same message.
                Assert.Equal("Assinatura não encontrada no ficheiro PDF.", Assert.Throws<Exception>(() => generator.SetDocumentSignaturesAndParQFields(null, path)).Message);
                closed();
                // Ticking consent "1" succeeds on the same file and returns the PDF bytes, which
                // are checked by their %PDF header.
                Assert.StartsWith("%PDF", Encoding.ASCII.GetString(generator.SetConsentsChecks(null, path, new List<string> { "1" }, new List<string> { "1" })));
                closed();
            }
            finally
            {
                File.Delete(path);
            }
        }

        // The contract previewed from the fee's DOCX template, whose frame pDocSigner_Client is the client's
        // signature field, is signed with the client's signature image and kept.
        [Fact]
        public void A_contract_previewed_from_a_docx_template_is_signed_by_the_client()
        {
            // The template is the smallest DOCX the test needs. It has a MERGEFIELD ind_nome and
            // an inline drawing named pDocSigner_Client sized 2286000 by 762000 EMU. At 914400 EMU
            // per inch, that frame is 2.5 inches wide and about 0.83 inch tall.
            byte[] template;
            using (var ms = new MemoryStream())
            {
                // leaveOpen is true because the archive must be disposed to write its central
                // directory before ms.ToArray runs. Disposing it must not close ms as well.
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (var w = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
                    w.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\"><w:body>"
                        + "<w:p><w:r><w:t>Contrato de </w:t></w:r><w:fldSimple w:instr=\" MERGEFIELD ind_nome \"><w:r><w:t>nome</w:t></w:r></w:fldSimple></w:p>"
                        + "<w:p><w:r><w:drawing><wp:inline><wp:extent cx=\"2286000\" cy=\"762000\"/><wp:docPr id=\"1\" name=\"pDocSigner_Client\"/></wp:inline></w:drawing></w:r></w:p>"
                        + "</w:body></w:document>");
                template = ms.ToArray();
            }
            // The rows form one chain. The enrolment ties together the individual, the monthly fee
            // and the centre-project link. The fee's tax document points at the contract model
            // that holds the DOCX bytes.
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_dtinsert = DateTime.Now };
            var pro = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Ginasio" };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = "ONL", cpr_proid = pro.pro_id, cpr_status = true };
            var con = new spocontratosmodelos { con_id = Guid.NewGuid(), con_descricao = "Contrato de adesao", con_status = true, con_blob = template };
            var docu = new spotaxdocumentos { docu_id = Guid.NewGuid(), docu_conid = con.con_id, docu_nomeficheirocomextensao = "contrato.docx" };
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_cprid = cpr.cpr_id, tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 30m, tax_status = true };
            var ins = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cpr.cpr_id, ins_status = true,
                ins_inicio = DateTime.Today, ins_termino = DateTime.Today.AddYears(1), ins_preco = 30m, ins_quant = 1m };
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(ind);
                db.spoprojectos.Add(pro);
                db.spocenproj.Add(cpr);
                db.spocontratosmodelos.Add(con);
                db.spotaxdocumentos.Add(docu);
                db.spotaxas.Add(tax);
                db.spoinscricoes.Add(ins);
                db.SaveChanges();
                // Links the fee to its tax document through tax_mincontrato with a raw UPDATE. It
                // runs after SaveChanges so the fee row already exists.
                db.Database.ExecuteSqlCommand("UPDATE dbo.spotaxas SET tax_mincontrato = @p0 WHERE tax_id = @p1", docu.docu_id, tax.tax_id);
            }
            string image;
            // A 120 by 40 PNG with one diagonal stroke stands for the client's drawn signature,
            // sent as Base64.
            using (var bmp = new Bitmap(120, 40))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bmp))
                    g.DrawLine(Pens.Black, 5, 30, 115, 10);
                bmp.Save(ms, ImageFormat.Png);
                image = Convert.ToBase64String(ms.ToArray());
            }
            try
            {
                // Both requests carry the same individual and enrolment ids as a JSON fragment,
                // with the Guids in their default hyphenated form.
                string ids = "\"IndId\":\"" + ind.ind_id + "\",\"InsId\":\"" + ins.ins_id + "\"";
                // The first preview must return status 200 and an unsigned contract. The body is
                // shown as the message if the status check fails.
                var preview = host.Post("contracts/preview", "{" + ids + "}");
                Assert.True(preview.Status == 200, preview.Body);
                var unsigned = WebHost.Read<ContractResult>(preview.Body);
                Assert.False(unsigned.IsSigned);

                // The create request sends back the preview's DocId and PDF unchanged, together
                // with the signature image.
                var signed = host.Post("contracts/create", "{" + ids + ",\"DocId\":\"" + unsigned.DocId + "\",\"FileBase64\":\"" + unsigned.FileBase64 + "\",\"ImageBase64\":\"" + image + "\"}");
                Assert.True(signed.Status == 200, signed.Body);
                var result = WebHost.Read<ContractResult>(signed.Body);
                Assert.True(result.IsSucceded);
                Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(result.FileBase64)));
                // A second preview that reports IsSigned shows the signed contract was stored and
                // is found again for the enrolment.
                Assert.True(WebHost.Read<ContractResult>(host.Post("contracts/preview", "{" + ids + "}").Body).IsSigned);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The stored contract is found by its file name, INS_ followed by the
                    // enrolment id. The deletes then run from the enrolment down to the
                    // individual, so each row goes before the rows it refers to.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprodocumentos WHERE docu_nomeficheirocomextensao = @p0", "INS_" + ins.ins_id + ".pdf");
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoinscricoes WHERE ins_id = @p0", ins.ins_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spotaxas WHERE tax_id = @p0", tax.tax_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spotaxdocumentos WHERE docu_id = @p0", docu.docu_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocontratosmodelos WHERE con_id = @p0", con.con_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocenproj WHERE cpr_id = @p0", cpr.cpr_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprojectos WHERE pro_id = @p0", pro.pro_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", ind.ind_id);
                }
            }
        }
    }
}
