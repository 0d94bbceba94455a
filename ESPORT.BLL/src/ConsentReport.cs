/*
 * Builds an A4 consent declaration as an in-memory PDF using iTextSharp. GenerateConsentReportFile
 * lays out the page in this order: a cached logo, optional centred header lines from a JSON model,
 * member details, and a three-column table with one row per consent, showing a filled or empty
 * checkbox image. Images and the JSON model are found through HostingEnvironment.MapPath under
 * App_Data, so the code needs an ASP.NET hosting environment. The logo and header are optional and
 * are skipped when they fail to load; missing checkbox images make generation throw. ConsentReport
 * is a small holder whose id is formatted as a placeholder token.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Hosting;
using ESPORT.Enums;
using ESPORT.Interfaces;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using static Shared.Utils.Utilities.CacheHelper;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;

namespace ESPORT.BLL
{
    public class ConsentReport
    {
        /// <summary>
        /// Example: consId 7 gives cons_id "{cons_7}".
        /// </summary>
        public ConsentReport(int consId)
        {
            cons_id = "{cons_" + consId + "}";
        }
        public string cons_id { get; private set; }
        public string cons_titulo { get; set; }
        public string cons_definicao { get; set; }
        public bool cons_valor { get; set; }
    }

    public class ConsentReportWriter
    {
        /// <summary>
        /// Returns the finished PDF bytes. The document must be opened before anything is added,
        /// and both document and writer are closed before the stream is copied, so the bytes hold
        /// the complete file.
        /// </summary>
        public byte[] GenerateConsentReportFile(List<IConsent> consents, string name, string cardNumber, string memberId, DateTime date, string via, bool debug = false, string chkUnPath = null, string chkChkPath = null)
        {
            byte[] arrayfile = null;
            using (var memoryStream = new MemoryStream())
            {
                Document doc = new Document(PageSize.A4, 40f, 40f, 30, 30);
                PdfWriter writer = PdfWriter.GetInstance(doc, memoryStream);
                doc.Open();

                Font fontBlack11b = FontFactory.GetFont("Calibri", 11f, Font.BOLD, new BaseColor(0, 0, 0));

                Font fontBlack9n =
                    FontFactory.GetFont("Calibri", 9f, Font.NORMAL, new BaseColor(0, 0, 0));

                var chkUn = HostingEnvironment.MapPath(@"~/App_Data/Images/chkbox-empty-icon.png");
                var chkChk = HostingEnvironment.MapPath(@"~/App_Data/Images/chkbox-filled-icon.png");

                // Unlike the logo and header, the checkbox images are read without a try, so a
                // missing file makes this method throw.
                byte[] chkUnByte = File.ReadAllBytes(chkUn);
                byte[] chkChkByte = File.ReadAllBytes(chkChk);

                iTextSharp.text.Image chkUncImg = Image.GetInstance(chkUnByte);
                iTextSharp.text.Image chkChkImg = Image.GetInstance(chkChkByte);

                Image logoImage = GetImageLogoCached();
                if (logoImage != null)
                {
                    // The logo is placed at an absolute position, 75 points below the top margin
                    // at the left margin, and scaled to fit an 80 by 80 point box.
                    logoImage.SetAbsolutePosition(doc.Left, doc.Top - 75f);
                    logoImage.ScaleToFit(80f, 80f);
                    doc.Add(logoImage);
                }

                // Cabeçalho do Relatório
                List<ReportHeader> repHeader = null;
                var reportHeaderModelPath = HostingEnvironment.MapPath(@"~/App_Data/Data/ConsentReportModel.json");
                // If the JSON file is missing or invalid, the exception is caught here or null
                // comes back from ParseReportHeader, and no header lines are written.
                if (!string.IsNullOrWhiteSpace(reportHeaderModelPath))
                {
                    try
                    {
                        repHeader = ParseReportHeader(reportHeaderModelPath);
                    }
                    catch (Exception)
                    {

                    }
                }

                if (repHeader != null)
                {
                    foreach (ReportHeader rh in repHeader)
                    {
                        // Each header entry gives its own font family, size and HTML colour, such
                        // as "#000000". An unreadable colour throws here, outside any try.
                        Font fontCustom = FontFactory.GetFont(rh.FontFamilyType, rh.FontSize,
                            new BaseColor(ColorTranslator.FromHtml(rh.ColorHexCode)));

                        Paragraph headPar = new Paragraph(rh.Text, fontCustom);

                        headPar.Alignment = Element.ALIGN_CENTER;

                        doc.Add(headPar);
                    }
                }

                //Empty Line
                doc.Add(iTextSharp.text.Chunk.Newline);

                Paragraph pTitle = new Paragraph("Declaração de Consentimento", fontBlack11b);
                doc.Add(pTitle);

                Paragraph pCardNumber = new Paragraph("Nº CARTÃO: " + cardNumber, fontBlack9n);
                doc.Add(pCardNumber);

                Paragraph pMemberNumber = new Paragraph("Nº SÓCIO: " + memberId, fontBlack9n);
                doc.Add(pMemberNumber);

                Paragraph pName = new Paragraph("NOME: " + name, fontBlack9n);
                doc.Add(pName);

                Paragraph pDate = new Paragraph("DATA: " + date.ToString("yyyy-MM-dd HH:mm"), fontBlack9n);
                doc.Add(pDate);

                Paragraph pVia = new Paragraph("VIA: " + via, fontBlack9n);
                doc.Add(pVia);

                var pdfTab = new PdfPTable(3);
                pdfTab.SpacingBefore = 10f;
                pdfTab.WidthPercentage = 100;

                // Relative widths 1:9:2 split the full page width into about 8%, 75% and 17% for
                // number, description and checkbox.
                var pdfTabWidths = new float[] { 1f, 9f, 2f };
                pdfTab.SetWidths(pdfTabWidths);

                pdfTab.AddCell(CreateCell("Nº", fontBlack11b, Element.ALIGN_CENTER));
                pdfTab.AddCell(CreateCell("Consentimento / Descrição", fontBlack11b, Element.ALIGN_CENTER));
                pdfTab.AddCell(CreateCell("Consentido", fontBlack11b, Element.ALIGN_CENTER));

                // The same two Image objects are added to every row, each scaled to 25% of its
                // cell's width.
                chkChkImg.Alignment = Element.ALIGN_CENTER;
                chkChkImg.WidthPercentage = 25;
                chkUncImg.Alignment = Element.ALIGN_CENTER;
                chkUncImg.WidthPercentage = 25;

                // Rows are numbered from 1. A true Value shows the filled checkbox and false the
                // empty one.
                for (var i = 0; i < consents.Count; i++)
                {
                    pdfTab.AddCell(CreateCell((i + 1).ToString(), fontBlack9n, Element.ALIGN_CENTER));
                    pdfTab.AddCell(CreateCell(consents[i].Title, fontBlack9n, Element.ALIGN_LEFT));
                    var cell = new PdfPCell();
                    cell.AddElement((consents[i].Value ? chkChkImg : chkUncImg));
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    pdfTab.AddCell(cell);
                }

                doc.Add(pdfTab);

                doc.Close();
                writer.Close();
                arrayfile = memoryStream.ToArray();
            }
            return arrayfile;
        }

        /// <summary>
        /// Reads the whole file and deserializes a list of header entries. Invalid JSON returns
        /// null, while a missing file throws from StreamReader for the caller to handle.
        /// </summary>
        public List<ReportHeader> ParseReportHeader(string path)
        {
            List<ReportHeader> repHeader = null;

            using (StreamReader r = new StreamReader(path))
            {
                string json = r.ReadToEnd();
                try
                {
                    repHeader = JsonConvert.DeserializeObject<List<ReportHeader>>(json);
                }
                catch (Exception)
                {

                }
            }

            return repHeader;
        }

        /// <summary>
        /// Builds a vertically centred text cell with 5 points of bottom padding; left-aligned
        /// cells also get 5 points of left padding.
        /// </summary>
        private PdfPCell CreateCell(string value, Font font, int horizontalAlign)
        {
            var cell = new PdfPCell(new Phrase(value, font));
            cell.HorizontalAlignment = horizontalAlign;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.PaddingBottom = 5f;
            if (horizontalAlign == Element.ALIGN_LEFT)
            {
                cell.PaddingLeft = 5f;
            }

            return cell;
        }

        /// <summary>
        /// Gets the logo from an in-memory cache under a fixed key, calling GetImageLogo only when
        /// the cache has no entry.
        /// </summary>
        private Image GetImageLogoCached()
        {
            return ((ICacheService)new InMemoryCache(240)).AddOrGetExisting<Image>("consentReportImageLogo", GetImageLogo);
        }

        /// <summary>
        /// Tries the PNG logo first and then the JPG with the same name. Any failure returns null,
        /// and the report is generated without a logo.
        /// </summary>
        private Image GetImageLogo()
        {
            Image img = null;
            var imageFileStr = HostingEnvironment.MapPath(@"~/App_Data/Images/doc-header-logo.png");
            try
            {
                if (!File.Exists(imageFileStr))
                {
                    imageFileStr = HostingEnvironment.MapPath(@"~/App_Data/Images/doc-header-logo.jpg");
                }

                img = Image.GetInstance(File.ReadAllBytes(imageFileStr));
            }
            catch (Exception)
            {

            }

            return img;

        }

        /// <summary>
        /// SingleOrDefault returns null when no loaded assembly has this name and throws when more
        /// than one does.
        /// </summary>
        private Assembly GetAssemblyByName(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().
                   SingleOrDefault(assembly => assembly.GetName().Name == name);
        }
    }

}
