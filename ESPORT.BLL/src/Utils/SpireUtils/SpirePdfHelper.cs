/*
 * Loads a PDF from bytes, searches each page for each placeholder keyword, and erases every match
 * with a white empty-string replacement. Instead of drawing anything, it records where signatures
 * and checkboxes belong. Manager-signature matches go into managerSignatureImageBounds when a
 * managerSignature image is supplied, and otherwise into managedPdfFields. Client signatures,
 * PAR-Q checkboxes and consent checkboxes always go into managedPdfFields. The edited document is
 * saved into a new byte array and returned together with both dictionaries, and
 * clientSignatureIndex is passed by ref so signature numbering carries on across calls.
 * ResizeImage is a standalone static scaler for bitmaps.
 */
using ESPORT.BLL.Exceptions;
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
    public class SpirePdfHelper
    {
        /// <summary>
        /// Lets the AccessViolationException catch blocks below receive that corrupted-state
        /// exception on .NET Framework; without it the runtime would not deliver it to managed
        /// catch clauses.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public byte[] ReplaceFields(byte[] pdfBytes, String filePath, IEnumerable<String> keyWords, ref int clientSignatureIndex, out Dictionary<int, List<RectangleF>> managerSignatureImageBounds, Size signatureSize, bool useFixedSize, out Dictionary<int, List<PdfManagedField>> managedPdfFields, int pageIndexPrefix, List<string> consents = null, List<string> userConsents = null, Image managerSignature = null)
        {
            byte[] result = null;
            // Both output dictionaries start empty. Pages with no matches never get a key, so
            // callers must use TryGetValue rather than the indexer.
            managerSignatureImageBounds = new Dictionary<int, List<RectangleF>>();
            managedPdfFields = new Dictionary<int, List<PdfManagedField>>();

            PdfDocument doc = new PdfDocument();
            doc.LoadFromBytes(pdfBytes);
            // Form creation is enabled only when the loaded document has no form of its own.
            doc.AllowCreateForm = doc.Form != null ? false : true;

            PdfBorders borders = new PdfBorders();
            borders.All = new PdfPen(Color.Transparent);

            // Decides whether each ApplyRecoverString call runs inside the
            // AccessViolationException retry loop, which throws InternalEsportException once it
            // runs out of tries. The setting defaults to true when it is missing.
            Boolean catchUnhandledExceptions = AppSettings.Get<Boolean>("CatchUnhandledExceptions", true);

            // Pages form the outer loop and keywords the inner one, so within a page the entries
            // are added in keyWords order, then in match order.
            foreach (PdfPageBase page in doc.Pages)
            {
                foreach (String keyWord in keyWords)
                {
                    var attempts = 0;
                    var success = false;
                    InternalEsportException lastExc = null;

                    // Each keyword on each page gets at most two full attempts, and only an
                    // InternalEsportException from an exhausted inner loop causes a rerun. Entries
                    // already added and clientSignatureIndex increments are not rolled back before
                    // the rerun searches the page again.
                    while (!success && attempts < 2)
                    {
                        attempts++;
                        try
                        {
                            // The search ignores case, but the switch below compares keyWord
                            // exactly. A keyword passed in another case, such as
                            // "{assinatura_gestor}", is still found, yet it falls to the default
                            // branch.
                            PdfTextFind[] results = page.FindText(keyWord, TextFindParameter.TextCaseInsensitive).Finds;
                            // With no matches there is nothing to erase or record, and the attempt
                            // still counts as a success.
                            if (results != null && results.Any())
                            {
                                foreach (var textFind in results)
                                {
                                    // Limit for the inner loop around each ApplyRecoverString
                                    // call: two tries before giving up.
                                    var maxAttempts = 2;

                                    // The branch is chosen by the searched keyword, not by the
                                    // text found, so every match of one keyword is handled the
                                    // same way.
                                    switch (keyWord)
                                    {
                                        case "{ASSINATURA_GESTOR}":
                                            // Takes the top-left of the first text bound and, when
                                            // useFixedSize is set, the width and height of
                                            // signatureSize. If TextBounds is empty,
                                            // FirstOrDefault yields an empty rectangle at 0,0.
                                            var managerSignaturePosition = MakeRectangle(textFind.TextBounds.FirstOrDefault(), signatureSize, useFixedSize);

                                            if (catchUnhandledExceptions)
                                            {
                                                var done = false;
                                                var sigAttempts = 0;

                                                // Erases the placeholder by replacing it with an
                                                // empty white string. An AccessViolationException is
                                                // swallowed and retried, and after two failed tries
                                                // InternalEsportException is thrown to the outer
                                                // attempt loop.
                                                do
                                                {
                                                    sigAttempts++;

                                                    try
                                                    {
                                                        textFind.ApplyRecoverString(String.Empty, Color.White);
                                                        done = true;
                                                    }
                                                    catch (AccessViolationException)
                                                    {

                                                    }
                                                }
                                                while (!done && sigAttempts < maxAttempts);

                                                if (!done)
                                                    throw new InternalEsportException("Falha no módulo externo: SpirePdf");
                                            }
                                            else
                                                textFind.ApplyRecoverString(String.Empty, Color.White);

                                            // With an image supplied, only bounds for stamping it
                                            // are kept. The key here is the raw SearchPageIndex
                                            // with no pageIndexPrefix, unlike every
                                            // managedPdfFields entry.
                                            if (managerSignature != null)
                                            {
                                                int pageIndex = textFind.SearchPageIndex;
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
                                                // pageIndexPrefix shifts the key: with a prefix of
                                                // 3, a match on page index 1 is stored under 4.
                                                int pageIndex = pageIndexPrefix + textFind.SearchPageIndex;
                                                // Every manager entry gets the same Name, so several
                                                // manager placeholders produce entries with
                                                // identical names.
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
                                        case "{ASSINATURA_UTENTE}":
                                            // Sized the same way as the manager signature, through
                                            // MakeRectangle with signatureSize and useFixedSize.
                                            var clientSignaturePosition = MakeRectangle(textFind.TextBounds.FirstOrDefault(), signatureSize, useFixedSize);

                                            if (catchUnhandledExceptions)
                                            {
                                                var done = false;
                                                var sigAttempts = 0;

                                                do
                                                {
                                                    sigAttempts++;

                                                    try
                                                    {
                                                        textFind.ApplyRecoverString(String.Empty, Color.White);
                                                        done = true;
                                                    }
                                                    catch (AccessViolationException)
                                                    {

                                                    }
                                                }
                                                while (!done && sigAttempts < maxAttempts);

                                                if (!done)
                                                    throw new InternalEsportException("Falha no módulo externo: SpirePdf");
                                            }
                                            else
                                                textFind.ApplyRecoverString(String.Empty, Color.White);

                                            // Stored under the prefixed page index, in the same
                                            // dictionary as the other field kinds.
                                            int pageIndex1 = pageIndexPrefix + textFind.SearchPageIndex;
                                            // The post-increment uses the current index and then
                                            // advances the caller's counter: an index of 0 gives
                                            // "pDocSigner_Client_0" and leaves
                                            // clientSignatureIndex at 1.
                                            var item1 = new PdfManagedField()
                                            {
                                                FieldType = PdfManagedFieldType.ClientSignature,
                                                IsCheckBox = false,
                                                IsChecked = false,
                                                Location = clientSignaturePosition,
                                                Name = $"pDocSigner_Client_{clientSignatureIndex++}",
                                                ToolTip = "Assinatura do Cliente"
                                            };

                                            if (managedPdfFields.TryGetValue(pageIndex1, out List<PdfManagedField> areas1))
                                            {
                                                if (areas1 == null)
                                                {
                                                    areas1 = new List<PdfManagedField>();
                                                }

                                                areas1.Add(item1);
                                            }
                                            else
                                            {
                                                areas1 = new List<PdfManagedField>() { item1 };
                                                managedPdfFields.Add(pageIndex1, areas1);
                                            }
                                            break;
                                        // The PAR-Q placeholders share one branch. Each becomes an
                                        // unchecked checkbox placed exactly over the first text
                                        // bound, with no MakeRectangle resizing.
                                        case "{parq_cardio}":
                                        case "{parq_peitocom}":
                                        case "{parq_peitosem}":
                                        case "{parq_equilibrio}":
                                        case "{parq_ossos}":
                                        case "{parq_pressao}":
                                        case "{parq_outra}":
                                            var checkPosition = textFind.TextBounds.FirstOrDefault();

                                            if (catchUnhandledExceptions)
                                            {
                                                var done = false;
                                                var sigAttempts = 0;

                                                do
                                                {
                                                    sigAttempts++;

                                                    try
                                                    {
                                                        textFind.ApplyRecoverString(String.Empty, Color.White);
                                                        done = true;
                                                    }
                                                    catch (AccessViolationException)
                                                    {

                                                    }
                                                }
                                                while (!done && sigAttempts < maxAttempts);

                                                if (!done)
                                                    throw new InternalEsportException("Falha no módulo externo: SpirePdf");
                                            }
                                            else
                                                textFind.ApplyRecoverString(String.Empty, Color.White);

                                            int pageIndex2 = pageIndexPrefix + textFind.SearchPageIndex;
                                            // The name drops the braces: "{parq_cardio}" (length
                                            // 13) gives Substring(1, 11), which is
                                            // "chk_parq_cardio".
                                            var item2 = new PdfManagedField()
                                            {
                                                FieldType = PdfManagedFieldType.PARQ,
                                                IsCheckBox = true,
                                                IsChecked = false,
                                                Location = checkPosition,
                                                Name = $"chk_{keyWord.Substring(1, keyWord.Length - 2)}",
                                                ToolTip = "Marque se a resposta à pergunta for SIM"
                                            };

                                            if (managedPdfFields.TryGetValue(pageIndex2, out List<PdfManagedField> areas2))
                                            {
                                                if (areas2 == null)
                                                {
                                                    areas2 = new List<PdfManagedField>();
                                                }

                                                areas2.Add(item2);
                                            }
                                            else
                                            {
                                                areas2 = new List<PdfManagedField>() { item2 };
                                                managedPdfFields.Add(pageIndex2, areas2);
                                            }
                                            break;
                                        default:
                                            // Only keywords containing "{cons_" are handled here.
                                            // Any other unlisted keyword that is found is neither
                                            // erased nor recorded.
                                            if (keyWord.Contains("{cons_"))
                                            {
                                                var checkboxPosition = textFind.TextBounds.FirstOrDefault();

                                                if (catchUnhandledExceptions)
                                                {
                                                    var done = false;
                                                    var sigAttempts = 0;

                                                    do
                                                    {
                                                        sigAttempts++;

                                                        try
                                                        {
                                                            textFind.ApplyRecoverString(String.Empty, Color.White);
                                                            done = true;
                                                        }
                                                        catch (AccessViolationException)
                                                        {

                                                        }
                                                    }
                                                    while (!done && sigAttempts < maxAttempts);

                                                    if (!done)
                                                        throw new InternalEsportException("Falha no módulo externo: SpirePdf");
                                                }
                                                else
                                                    textFind.ApplyRecoverString(String.Empty, Color.White);

                                                int pageIndex3 = pageIndexPrefix + textFind.SearchPageIndex;
                                                // Takes the text between "{cons_" and the next "}":
                                                // "{cons_12}" splits into "" and "12}", then "12}"
                                                // is cut at "}" to give "12".
                                                var consentKey = keyWord.Split(new[] { "{cons_" }, StringSplitOptions.None)[1].Split('}')[0];
                                                bool isConsentKey = Int32.TryParse(consentKey, out int consentKeyInt);
                                                // The box starts checked only when the key parses as
                                                // an integer and the string form is in userConsents.
                                                // If userConsents is null, the result is false. For
                                                // example, "12" with userConsents ["12"] is checked,
                                                // while "ab" stays unchecked even if it is listed.
                                                bool userConsent = consentKey != null && isConsentKey && (userConsents?.Contains(consentKey) ?? false);

                                                // The name comes from the text up to the first "}":
                                                // for "{cons_12}", IndexOf gives 8, so Substring(1,
                                                // 7) yields "chk_cons_12".
                                                var item3 = new PdfManagedField()
                                                {
                                                    FieldType = PdfManagedFieldType.RGPD,
                                                    IsCheckBox = true,
                                                    IsChecked = userConsent,
                                                    Location = checkboxPosition,
                                                    Name = $"chk_{keyWord.Substring(1, keyWord.IndexOf("}") - 1)}",
                                                    ToolTip = "Marque se a resposta à pergunta for SIM"
                                                };

                                                if (managedPdfFields.TryGetValue(pageIndex3, out List<PdfManagedField> areas3))
                                                {
                                                    if (areas3 == null)
                                                    {
                                                        areas3 = new List<PdfManagedField>();
                                                    }

                                                    areas3.Add(item3);
                                                }
                                                else
                                                {
                                                    areas3 = new List<PdfManagedField>() { item3 };
                                                    managedPdfFields.Add(pageIndex3, areas3);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }

                            // Reached only after every match of this keyword on this page has been
                            // erased and recorded. That ends the retry loop.
                            success = true;
                        }
                        catch (InternalEsportException exc)
                        {
                            lastExc = exc;
                        }
                    }

                    // After two failed attempts, the last InternalEsportException is wrapped in a
                    // plain Exception. Other exception types are not caught above and propagate
                    // directly.
                    if (!success)
                        throw new Exception("SpirePdfHelper exception", lastExc);
                }
            }

            // The edited document is serialized to memory and returned as a new byte array.
            // Nothing is written to filePath.
            using (MemoryStream ms = new MemoryStream())
            {
                doc.SaveToStream(ms);
                result = ms.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Keeps the original X and Y and optionally swaps in the given size. With bound (100, 200,
        /// 80, 12) and size 150x50, fixed gives (100, 200, 150, 50), and not fixed returns the
        /// bound unchanged.
        /// </summary>
        private RectangleF MakeRectangle(RectangleF rectangleF, Size size, bool useFixedSize)
        {
            if (useFixedSize)
                return new RectangleF(rectangleF.X, rectangleF.Y, size.Width, size.Height);
            else
                return new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
        }

        /// <summary>
        /// Draws the image stretched to exactly width by height, without keeping the aspect ratio,
        /// into a new Bitmap that the caller owns and must dispose. The source DPI is copied so the
        /// physical size follows from the new pixel count.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy overwrites destination pixels, alpha included, instead of blending
                // them with the blank bitmap.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // TileFlipXY mirrors edge pixels when bicubic sampling reaches past the
                    // source. This avoids a faint translucent border along the edges.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
    }
}
