/*
 * Loads a PDF from bytes, finds every placeholder keyword on every page, erases each match with a
 * white empty string, and records where signatures and checkboxes belong, then returns the saved
 * document bytes. Manager signatures go into managerSignatureImageBounds when a managerSignature
 * image is given, otherwise into managedPdfFields with client signatures, PAR-Q and consent
 * checkboxes. Each erase call is retried up to three times on AccessViolationException, and a
 * final failure throws a plain Exception that ends the whole call. Client-signature boxes are
 * grown vertically and consent boxes made taller before they are recorded. clientSignatureIndex is
 * passed by ref so numbering continues across calls.
 */
using ESPORT.BLL.Utils;
using ESPORT.BLL.Utils.DocumentSigner;
using Shared.Utils.Utilities;
using Spire.Pdf;
using Spire.Pdf.Fields;
using Spire.Pdf.General.Find;
using Spire.Pdf.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace ESPORT.BLL.Utils.SpireUtils
{
    public class SpirePdfHelperOld
    {
        /// <summary>
        /// Allows the AccessViolationException catch blocks below to receive that corrupted-state
        /// exception on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public byte[] ReplaceFields(byte[] pdfBytes, String filePath, IEnumerable<String> keyWords, ref int clientSignatureIndex, out Dictionary<int, List<RectangleF>> managerSignatureImageBounds, Size signatureSize, bool useFixedSize, out Dictionary<int, List<PdfManagedField>> managedPdfFields, int pageIndexPrefix, List<string> consents = null, List<string> userConsents = null, Image managerSignature = null)
        {
            byte[] result = null;
            // Both dictionaries start empty, and only pages with matches get keys.
            managerSignatureImageBounds = new Dictionary<int, List<RectangleF>>();
            managedPdfFields = new Dictionary<int, List<PdfManagedField>>();

            PdfDocument doc = new PdfDocument();
            doc.LoadFromBytes(pdfBytes);
            // A form may be created only when the loaded document has none.
            doc.AllowCreateForm = doc.Form != null ? false : true;

            PdfBorders borders = new PdfBorders();
            borders.All = new PdfPen(Color.Transparent);

            AppSettings.Get<Boolean>("CatchUnhandledExceptions", true);

            // Pages form the outer loop and keywords the inner one, so a page's entries follow
            // keyWords order, then match order.
            foreach (PdfPageBase page in doc.Pages)
            {
                foreach (String keyWord in keyWords)
                {
                    // Matching ignores case, but the switch compares keyWord exactly, so a
                    // differently cased keyword falls through to the default branch.
                    PdfTextFind[] results = page.FindText(keyWord, TextFindParameter.TextCaseInsensitive).Finds;
                    if (results != null && results.Any())
                    {
                        foreach (var textFind in results)
                        {
                            switch (keyWord)
                            {
                                case "{ASSINATURA_GESTOR}":
                                    {
                                        // The manager box is the first text bound as found, with
                                        // no resizing. An empty TextBounds gives an empty
                                        // rectangle at 0,0.
                                        var managerSignaturePosition = textFind.TextBounds.FirstOrDefault();

                                        Boolean done = false;
                                        int attempts = 0;
                                        // Three tries per erase. The third argument, true, is
                                        // passed straight to the library.
                                        int maxAttempts = 3;

                                        // An AccessViolationException is swallowed and the erase
                                        // is retried. Any other exception leaves the method at
                                        // once.
                                        do
                                        {
                                            attempts++;

                                            try
                                            {
                                                textFind.ApplyRecoverString(String.Empty, Color.White, true);
                                                done = true;
                                            }
                                            catch (AccessViolationException)
                                            {

                                            }
                                        }
                                        while (!done && attempts < maxAttempts);

                                        // There is no outer retry here, so exhausting the tries
                                        // aborts the whole call and returns no document.
                                        if (!done)
                                            throw new Exception("Falha no módulo externo: SpirePdf");

                                        // With an image supplied, the bounds are keyed by the raw
                                        // SearchPageIndex. Without one, the entry goes into
                                        // managedPdfFields under the prefixed index.
                                        if (managerSignature != null)
                                        {
                                            var pageIndex = textFind.SearchPageIndex;
                                            if (managerSignatureImageBounds.TryGetValue(pageIndex, out List<RectangleF> areas))
                                            {
                                                if (areas == null)
                                                {
                                                    areas = new List<RectangleF>();
                                                }

                                                areas.Add(managerSignaturePosition);
                                            }
                                            else
                                            {
                                                areas = new List<RectangleF>() { managerSignaturePosition };
                                                managerSignatureImageBounds.Add(pageIndex, areas);
                                            }
                                        }
                                        else
                                        {
                                            // pageIndexPrefix offsets the key: a prefix of 2 and a
                                            // match on page index 0 give key 2.
                                            int pageIndex = pageIndexPrefix + textFind.SearchPageIndex;
                                            // Every manager entry shares the same Name, whatever
                                            // the number of matches.
                                            var item = new PdfManagedField()
                                            {
                                                FieldType = PdfManagedFieldType.ManagerSignature,
                                                IsCheckBox = false,
                                                IsChecked = false,
                                                Location = managerSignaturePosition,
                                                Name = "pDocSigner_Manager",
                                                ToolTip = "Assinatura do Gestor"
                                            };

                                            if (managedPdfFields.TryGetValue(pageIndex, out List<PdfManagedField> areas))
                                            {
                                                if (areas == null)
                                                {
                                                    areas = new List<PdfManagedField>();
                                                }

                                                areas.Add(item);
                                            }
                                            else
                                            {
                                                areas = new List<PdfManagedField>() { item };
                                                managedPdfFields.Add(pageIndex, areas);
                                            }
                                        }
                                        break;
                                    }
                                case "{ASSINATURA_UTENTE}":
                                    {
                                        // The box grows 6 units above and 6 below: a bound with
                                        // Y=300 and Height=10 becomes Y=294 and Height=22.
                                        var clientSignaturePosition = textFind.TextBounds.FirstOrDefault();
                                        clientSignaturePosition.Y -= 6;
                                        clientSignaturePosition.Height += 12;

                                        Boolean done = false;
                                        int attempts = 0;
                                        int maxAttempts = 3;

                                        do
                                        {
                                            attempts++;

                                            try
                                            {
                                                textFind.ApplyRecoverString(String.Empty, Color.White, true);
                                                done = true;
                                            }
                                            catch (AccessViolationException)
                                            {

                                            }
                                        }
                                        while (!done && attempts < maxAttempts);

                                        if (!done)
                                            throw new Exception("Falha no módulo externo: SpirePdf");

                                        int pageIndex = pageIndexPrefix + textFind.SearchPageIndex;
                                        // Post-increment: the name uses the current index and the
                                        // caller's counter advances by one, so 0 gives
                                        // "pDocSigner_Client_0" and leaves 1.
                                        var item = new PdfManagedField()
                                        {
                                            FieldType = PdfManagedFieldType.ClientSignature,
                                            IsCheckBox = false,
                                            IsChecked = false,
                                            Location = clientSignaturePosition,
                                            Name = $"pDocSigner_Client_{clientSignatureIndex++}",
                                            ToolTip = "Assinatura do Cliente"
                                        };

                                        if (managedPdfFields.TryGetValue(pageIndex, out List<PdfManagedField> areas))
                                        {
                                            if (areas == null)
                                            {
                                                areas = new List<PdfManagedField>();
                                            }

                                            areas.Add(item);
                                        }
                                        else
                                        {
                                            areas = new List<PdfManagedField>() { item };
                                            managedPdfFields.Add(pageIndex, areas);
                                        }
                                        break;
                                    }
                                case "{parq_cardio}":
                                case "{parq_peitocom}":
                                case "{parq_peitosem}":
                                case "{parq_equilibrio}":
                                case "{parq_ossos}":
                                case "{parq_pressao}":
                                // The PAR-Q placeholders share one branch that records an
                                // unchecked checkbox at the first text bound.
                                case "{parq_outra}":
                                    {
                                        var checkPosition = textFind.TextBounds.FirstOrDefault();

                                        Boolean done = false;
                                        int attempts = 0;
                                        int maxAttempts = 3;

                                        do
                                        {
                                            attempts++;

                                            try
                                            {
                                                textFind.ApplyRecoverString(String.Empty, Color.White, true);
                                                done = true;
                                            }
                                            catch (AccessViolationException)
                                            {

                                            }
                                        }
                                        while (!done && attempts < maxAttempts);

                                        if (!done)
                                            throw new Exception("Falha no módulo externo: SpirePdf");

                                        int pageIndex = pageIndexPrefix + textFind.SearchPageIndex;
                                        // The name strips the braces: "{parq_ossos}" gives
                                        // "chk_parq_ossos".
                                        var item = new PdfManagedField()
                                        {
                                            FieldType = PdfManagedFieldType.PARQ,
                                            IsCheckBox = true,
                                            IsChecked = false,
                                            Location = checkPosition,
                                            Name = $"chk_{keyWord.Substring(1, keyWord.Length - 2)}",
                                            ToolTip = "Marque se a resposta à pergunta for SIM"
                                        };

                                        if (managedPdfFields.TryGetValue(pageIndex, out List<PdfManagedField> areas))
                                        {
                                            if (areas == null)
                                            {
                                                areas = new List<PdfManagedField>();
                                            }

                                            areas.Add(item);
                                        }
                                        else
                                        {
                                            areas = new List<PdfManagedField>() { item };
                                            managedPdfFields.Add(pageIndex, areas);
                                        }
                                        break;
                                    }
                                default:
                                    // Only keywords containing "{cons_" are handled. Other matches
                                    // are left on the page and not recorded.
                                    if (keyWord.Contains("{cons_"))
                                    {
                                        var checkboxPosition = textFind.TextBounds.FirstOrDefault();
                                        // Height grows by 12 downward only, since Y is unchanged:
                                        // 10 becomes 22. The match's bounds are then replaced with
                                        // this taller box before erasing, and the same box is
                                        // recorded as the field location.
                                        checkboxPosition.Height += 12;
                                        textFind.TextBounds.Clear();
                                        textFind.TextBounds.Add(checkboxPosition);

                                        Boolean done = false;
                                        int attempts = 0;
                                        int maxAttempts = 3;

                                        do
                                        {
                                            attempts++;

                                            try
                                            {
                                                textFind.ApplyRecoverString(String.Empty, Color.White, true);
                                                done = true;
                                            }
                                            catch (AccessViolationException)
                                            {

                                            }
                                        }
                                        while (!done && attempts < maxAttempts);

                                        if (!done)
                                            throw new Exception("Falha no módulo externo: SpirePdf");

                                        int pageIndex = pageIndexPrefix + textFind.SearchPageIndex;
                                        // Extracts the text between "{cons_" and the next "}":
                                        // "{cons_7}" gives "7".
                                        var consentKey = keyWord.Split(new[] { "{cons_" }, StringSplitOptions.None)[1].Split('}')[0];
                                        bool isConsentKey = Int32.TryParse(consentKey, out int consentKeyInt);
                                        // Checked only when the key is an integer string found in
                                        // userConsents. A null userConsents leaves every box
                                        // unchecked.
                                        bool userConsent = consentKey != null && isConsentKey && (userConsents?.Contains(consentKey) ?? false);

                                        // The name is the keyword up to its first "}", without the
                                        // brace: "{cons_7}" gives "chk_cons_7".
                                        var item = new PdfManagedField()
                                        {
                                            FieldType = PdfManagedFieldType.RGPD,
                                            IsCheckBox = true,
                                            IsChecked = userConsent,
                                            Location = checkboxPosition,
                                            Name = $"chk_{keyWord.Substring(1, keyWord.IndexOf("}") - 1)}",
                                            ToolTip = "Marque se a resposta à pergunta for SIM"
                                        };

                                        if (managedPdfFields.TryGetValue(pageIndex, out List<PdfManagedField> areas))
                                        {
                                            if (areas == null)
                                            {
                                                areas = new List<PdfManagedField>();
                                            }

                                            areas.Add(item);
                                        }
                                        else
                                        {
                                            areas = new List<PdfManagedField>() { item };
                                            managedPdfFields.Add(pageIndex, areas);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            // Serializes the edited document into a new byte array. filePath is not written to.
            using (MemoryStream ms = new MemoryStream())
            {
                doc.SaveToStream(ms);
                result = ms.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Keeps X and Y and optionally uses the given size: bound (10, 20, 40, 8) with a fixed
        /// 100x30 gives (10, 20, 100, 30).
        /// </summary>
        private RectangleF MakeRectangle(RectangleF rectangleF, Size size, bool useFixedSize)
        {
            if (useFixedSize)
                return new RectangleF(rectangleF.X, rectangleF.Y, size.Width, size.Height);
            else
                return new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
        }

        /// <summary>
        /// Stretches the image to exactly width by height, ignoring the aspect ratio, into a new
        /// Bitmap that the caller must dispose. The source DPI is carried over.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes pixels, alpha included, without blending them onto the blank
                // target.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // Mirroring at the edges stops bicubic sampling from pulling in transparent
                    // pixels, which would otherwise leave a faint border.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
    }
}
