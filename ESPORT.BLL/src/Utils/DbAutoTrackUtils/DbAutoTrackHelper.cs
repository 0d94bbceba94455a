/*
 * Adds interactive form fields to an existing PDF with the dbAutoTrack PDFEditor and returns the
 * saved bytes. The caller groups fields by 0-based page index. Signature fields become
 * digital-signature boxes, PARQ fields become plain checkboxes, and RGPD fields become read-only
 * checkboxes preset from IsChecked. The thread cultures are forced to en-GB for the whole edit and
 * restored in finally, even when the editor throws.
 */
namespace ESPORT.BLL.Utils.DbAutoTrackUtils
{
    using System.IO;
    using System.Collections.Generic;
    using ESPORT.BLL.Utils.iTextSharpUtils;
    using System.Drawing;
    using dbAutoTrack.PDFWriter;
    using dbAutoTrack.PDFWriter.Form;
    using ESPORT.BLL.Utils.DocumentSigner;
    using System.Threading;
    using System.Globalization;

    public class DbAutoTrackHelper
    {
        public byte[] ManagePdfFields(byte[] bytes, string filePath, Dictionary<int, List<PdfManagedField>> managedPdfFields, Size signatureSize, bool useFixedSize)
        {
            byte[] result = null;

            // Saved so the finally block can restore the caller's cultures after the editor runs
            // under en-GB.
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUICulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
                PDFEditor editor = new PDFEditor();
                editor.Compress = true;
                editor.Version = PDFVersion.v16;
                editor.Creator = "e@Sport";
                editor.LicenseKey = "YOUR-LICENSE-KEY";
                using (MemoryStream dddd = new System.IO.MemoryStream(bytes))
                {
                    editor.ReadPdf(dddd);
                    // One font instance is shared by every signature field on every page.
                    var pdfFont = new PDFFont(new Font("Arial", 20), false);
                    foreach (var item in managedPdfFields)
                    {
                        // Keys are 0-based and editor pages are 1-based, so key 0 asks for page 1.
                        // When GetPage returns null, that page's fields are skipped.
                        var page = editor.GetPage(item.Key + 1);
                        if (page != null)
                        {
                            var graphics = page.Graphics;
                            foreach (var field in item.Value)
                            {
                                if (field.FieldType == PdfManagedFieldType.ManagerSignature || field.FieldType == PdfManagedFieldType.ClientSignature)
                                {
                                    // Position always comes from field.Location; the box size
                                    // comes from signatureSize or the field itself, depending on
                                    // useFixedSize.
                                    var rectangle = MakeRectangle(field.Location, signatureSize, useFixedSize);
                                    var sig = graphics.AddDigitalSignature(field.Name, rectangle, pdfFont, 20);
                                    sig.ToolTip = field.ToolTip;
                                    sig.Bounds = rectangle;
                                }
                                else if (field.FieldType == PdfManagedFieldType.PARQ)
                                {
                                    // A fixed 20x20 box with Y reduced by 10: a Location of (50,
                                    // 300) gives (50, 290, 20, 20).
                                    var rectangle = new RectangleF(field.Location.X, field.Location.Y - 10, 20, 20);
                                    var sig = graphics.AddPdfCheckBox(field.Name, rectangle);
                                    sig.ToolTip = field.ToolTip;
                                    sig.Bounds = rectangle;
                                }
                                else if (field.FieldType == PdfManagedFieldType.RGPD)
                                {
                                    // A 15x15 box with Y reduced by 5, marked read-only so the
                                    // preset IsChecked state cannot be toggled.
                                    float size = 15;
                                    var rectangle = new RectangleF(field.Location.X, field.Location.Y - 5, size, size);
                                    var sig = graphics.AddPdfCheckBox(field.Name, rectangle);
                                    sig.ReadOnly = true;
                                    sig.Checked = field.IsChecked;
                                    sig.ToolTip = field.ToolTip;
                                    sig.Bounds = rectangle;
                                }
                            }
                        }
                    }
                    // Fields of any other type were passed over without error; the result is the
                    // whole edited document.
                    result = editor.SavePDF();
                }
            }
            catch
            {
                // Rethrows with the original stack trace; the finally block still runs and
                // restores the cultures.
                throw;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
            }

            return result;
        }

        /// <summary>
        /// Location (100, 200, 50, 30) with size 120x40 gives (100, 200, 120, 40) when useFixedSize
        /// is true, and the location unchanged otherwise.
        /// </summary>
        private RectangleF MakeRectangle(RectangleF rectangleF, Size size, bool useFixedSize)
        {
            if (useFixedSize)
                return new RectangleF(rectangleF.X, rectangleF.Y, size.Width, size.Height);
            return new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
        }
    }
}
