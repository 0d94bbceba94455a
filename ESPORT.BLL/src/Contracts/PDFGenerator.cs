/*
 * Stamps signatures, signature fields and checkboxes into PDF contracts and returns the saved
 * document bytes. One path fills existing client signature form fields with an image and an
 * optional certificate signature. The other public methods scan each page's text for placeholder
 * keys and place images, signature fields or checkboxes at the baseline of each match. Scanning
 * runs through the text filter callback TextReplacerMODDED, which, with AddLine and IsSameLine,
 * fills the instance fields Keys, PendingTextList and ScannedLines; Keys and PendingTextList must
 * be set before the page loop, and ScannedLines is reset per page. Every method switches the
 * thread culture to en-GB for the PDF work and restores it in a finally block.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Form;
using dbAutoTrack.PDFWriter.Graphics;
using dbAutoTrack.PDFWriter.Graphics.ImageProcessor;
using dbAutoTrack.PDFWriter.Text;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace ESPORT.BLL.Contracts
{
    /// <summary>
    /// Scanning state lives in instance fields that each public scanning method rewrites, so one
    /// instance should run only one such call at a time; the static signing path holds no instance
    /// state.
    /// </summary>
    public class PdfGenerator
    {
        /// <summary>
        /// Form field name filled by SetDocumentSignature, both as-is and with the suffixes _0 to
        /// _24; the scanning methods create their client fields under the same name literal.
        /// </summary>
        private static readonly string CLIENT_SIGNATURE_FIELD = "pDocSigner_Client";

        /// <summary>
        /// Placeholder keys the text callback searches for; each scanning method replaces the list
        /// before its page loop, so keys from one call never carry into the next.
        /// </summary>
        private List<string> Keys;

        #region Signatures
        /// <summary>
        /// Coloca a assinatura no documento
        /// </summary>
        /// <param name="docBytes">conteudo do contrato pdf</param>
        /// <param name="signature"></param>
        /// <returns></returns>
        public byte[] SetDocumentSignatureImage(byte[] docBytes, ISignature signature = null)
        {
            byte[] pdfDocSigned = null;

            PDFDigitalSignature pDigitalSig = null;
            X509Certificate2 cert = null;
            if (signature != null)
            {
                try
                {
                    // Certificate is built from the raw data and password; any load failure is
                    // swallowed, which leaves cert null so the document is still processed with
                    // only the signature image and no certificate signature.
                    cert = new X509Certificate2(signature.CertificateData, signature.CertificatePass);
                }
                catch
                {
                }

                // Certificado PDF
                if (cert != null)
                {
                    // Attached (not detached) signature, no root-trust flag, timestamped now;
                    // ContactInfo falls back to the certificate issuer's name when SignerName is
                    // null.
                    pDigitalSig = new PDFDigitalSignature();
                    pDigitalSig.X509Certificate = cert;
                    pDigitalSig.Date = DateTime.Now;
                    pDigitalSig.Location = signature.Location;
                    pDigitalSig.Reason = signature.Reason;
                    pDigitalSig.ContactInfo = signature.SignerName ?? pDigitalSig.X509Certificate.IssuerName?.Name;
                    pDigitalSig.DetachSignature = false;
                    pDigitalSig.RootTrusted = false;
                }
            }

            if (pDigitalSig != null)
            {
                pDigitalSig.Date = DateTime.Now;
                pDigitalSig.Location = signature.Location;
                pDigitalSig.Reason = signature.Reason;
                pDigitalSig.ContactInfo = signature.SignerName;
                pDigitalSig.DetachSignature = false;
                pDigitalSig.RootTrusted = false;
            }

            // With no signature object the image is null too, and SetDocumentSignature is still
            // called with both values null.
            var signImage = signature?.SignatureImage;
            try
            {
                // SetDocumentSignature blocks on its task's Result, so a failure inside reaches
                // here as an AggregateException wrapping the inner exception, and is wrapped once
                // more.
                pdfDocSigned = SetDocumentSignature(docBytes, signImage, pDigitalSig);
            }
            catch (Exception e)
            {
                throw new Exception("Error signing PDF file, see inner exception", e);
            }

            return pdfDocSigned;
        }


        /// <summary>
        /// Reads the PDF from memory, attaches the digital signature (may be null) to the editor,
        /// draws the image into the client signature field and its numbered copies, limits the
        /// document to printing and returns the saved bytes. The work runs on a pool task while the
        /// calling thread waits on Result, so the culture change affects only the worker thread.
        /// </summary>
        public static byte[] SetDocumentSignature
            (byte[] docBytes, Image signImage, PDFDigitalSignature digitalSignature)
        {
            byte[] pdfDocSigned = null;

            // run assync lol
            pdfDocSigned = Task<byte[]>.Factory.StartNew(() =>
            {
                // The worker thread's culture is saved here and restored in the finally block,
                // because pool threads are reused by later tasks.
                var currentCulture = Thread.CurrentThread.CurrentCulture;
                var currentUICulture = Thread.CurrentThread.CurrentUICulture;

                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");

                try
                {
                    // The memory stream wraps the caller's array; it is disposed after SavePDF has
                    // produced the new array.
                    using (System.IO.Stream docMem = new System.IO.MemoryStream(docBytes))
                    {
                        PDFEditor oPDFEditor = new PDFEditor();
                        oPDFEditor.LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY";
                        oPDFEditor.ReadPdf(docMem, null, false);
                        oPDFEditor.Version = PDFVersion.Version14;
                        oPDFEditor.DigitalSignature = digitalSignature;

                        var form = oPDFEditor.Form;
                        PdfField pdfSignatureField = null;
                        // The unsuffixed field goes to SetSignatureField, which casts without a
                        // type test, so a field under this name must be a signature field or the
                        // cast throws and is reported as a processing error.
                        pdfSignatureField = form?.GetField(CLIENT_SIGNATURE_FIELD, false);
                        if (pdfSignatureField != null)
                        {
                            SetSignatureField(pdfSignatureField, digitalSignature, signImage);
                        }

                        // verifica se a assinatura está repetida mais que uma vez no mesmo pag - Máximo 25 repetições
                        var signatureIteration = 0;
                        // Numbered copies are looked up as _0, _1, … and the loop stops at the
                        // first missing suffix. Example: with fields _0, _1 and _3, the first two
                        // are filled, _2 is missing so the loop ends, and _3 is left as it was.
                        var hasMultipleSignatureFields = true;
                        while (hasMultipleSignatureFields && signatureIteration < 25)
                        {
                            var fieldName = CLIENT_SIGNATURE_FIELD + "_" + signatureIteration;
                            pdfSignatureField = form?.GetField(fieldName, false);
                            hasMultipleSignatureFields = pdfSignatureField != null;
                            signatureIteration++;

                            // Only copies that are real signature fields are filled; a
                            // non-signature field with a matching name is skipped but still keeps
                            // the loop going.
                            if (pdfSignatureField != null && pdfSignatureField is PdfSignatureField)
                            {
                                SetSignatureField(pdfSignatureField, digitalSignature, signImage);
                            }
                        }

                        // disable all except printing
                        if (oPDFEditor.SecurityManager == null)
                            oPDFEditor.SecurityManager = new SecurityManager();
                        // Edit and form filling are turned off and printing left on, creating the
                        // security manager first if the read document had none.
                        oPDFEditor.SecurityManager.AllowEdit = false;
                        oPDFEditor.SecurityManager.AllowFormFilling = false;
                        oPDFEditor.SecurityManager.AllowPrint = true;

                        pdfDocSigned = oPDFEditor.SavePDF();
                    }
                }
                catch (Exception e)
                {
                    // The original exception is kept as the inner exception; the finally block
                    // below still restores both cultures.
                    throw new Exception("Error processing PDF signing, see inner exception", e);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                    Thread.CurrentThread.CurrentUICulture = currentUICulture;
                }
                return pdfDocSigned;
            }
            ).Result;
            return pdfDocSigned;
        }


        /// <summary>
        /// Assigns the digital signature to the field and sets its normal appearance to the image,
        /// scaled with Zoom inside the field's bounds and anchored top-left.
        /// </summary>
        static void SetSignatureField(PdfField pdfSignatureField, PDFDigitalSignature digitalSignature, Image signImage)
        {
            var pdfSignField = (PdfSignatureField)pdfSignatureField;
            pdfSignField.DigitalSignature = digitalSignature;

            var rec = pdfSignField.Bounds;
            var appearance = new PdfAppearance(rec.Width, rec.Height);

            // With margin 0 the image area equals the field size; a margin m shrinks it by 2m each
            // way, e.g. a 200x50 field with m 5 gives a 190x40 area at (5,5).
            float margin = 0;
            var x = margin;
            var y = margin;
            var width = rec.Width - (2 * margin);
            var height = rec.Height - (2 * margin);
            appearance.Graphics.DrawImage(signImage, x, y, width, height, PictureAlignment.TopLeft, SizeMode.Zoom);

            pdfSignField.SetAppearance(AppearanceType.Normal, appearance);
        }

        /// <summary>
        /// Lines found on the current page, each starting with the fragment that matched a key;
        /// reset before each page is scanned and read after the filter finishes.
        /// </summary>
        public List<ScannedLine> ScannedLines;
        /// <summary>
        /// Fragments that matched no key yet, each with the keys still to be checked against it;
        /// AddLine attaches them to a later match when they sit on the same baseline to its right.
        /// </summary>
        private List<PendingText> PendingTextList;

        /// <summary>
        /// Opens the PDF from bytes or, when docBytes is null, from filePath, and optionally
        /// attaches a certificate signature. It then scans every page for three placeholders, draws
        /// signImage at the two client placeholders and adds a certificate signature field at the
        /// digital one. It throws when nothing was placed; otherwise it limits the document to
        /// printing and returns the saved bytes. The signature parameter supplies only certificate
        /// data here.
        /// </summary>
        public byte[] SetDocumentSignatureImage(byte[] docBytes, string filePath, Image signImage, ISignature signature = null)
        {
            var result = false;
            byte[] pdfDocSigned = null;

            // Culture is captured before the try so the finally block can always restore it, even
            // if editor setup throws.
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUICulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");

                // Doc document
                var oPDFEditor = new PDFEditor();
                oPDFEditor.Compress = true;
                oPDFEditor.Version = PDFVersion.Version14;
                oPDFEditor.Creator = "RALNENOR";
                oPDFEditor.LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY";

                PDFDigitalSignature pDigitalSig = null;
                X509Certificate2 cert = null;
                if (signature != null)
                {
                    try
                    {
                        // As in the other overload, a bad certificate or password leaves
                        // pDigitalSig null, so the digital placeholder below adds nothing.
                        cert = new X509Certificate2(signature.CertificateData, signature.CertificatePass);
                    }
                    catch (Exception)
                    {
                    }

                    // Certificado PDF
                    if (cert != null)
                    {
                        pDigitalSig = new PDFDigitalSignature();
                        pDigitalSig.X509Certificate = cert;
                        pDigitalSig.Date = DateTime.Now;
                        pDigitalSig.Location = signature.Location;
                        pDigitalSig.Reason = signature.Reason;
                        pDigitalSig.ContactInfo = signature.SignerName ?? pDigitalSig.X509Certificate.IssuerName?.Name;
                        pDigitalSig.DetachSignature = false;
                        pDigitalSig.RootTrusted = false;

                        // The signature is attached to the editor as a whole here, in addition to
                        // the field created later for the digital placeholder.
                        oPDFEditor.DigitalSignature = pDigitalSig;
                    }
                }

                System.IO.Stream doc = null;
                if (docBytes == null)
                {
                    // The file must exist (FileMode.Open) and is opened read-write; the using
                    // below closes it once ReadPdf returns.
                    doc = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
                }
                else
                {
                    doc = new System.IO.MemoryStream(docBytes);
                }

                using (doc) oPDFEditor.ReadPdf(doc);

                // Order matters for a fragment that contains more than one key: the callback stops
                // at the first key in this list that the fragment contains.
                Keys = new List<string> { "{ASSINATURA_UTENTE}", "{A-SUA-ASSINATURA-VAI-FICAR-AQUI}", "{A-ASSINATURA-DIGITAL-VAI-FICAR-AQUI}" };
                PendingTextList = new List<PendingText>();

                // Loop pelas paginas para verificar se tem termos para ser trocados na pagina
                for (int page = 1; page <= oPDFEditor.Pages.Count; page++)
                {
                    // Reset per page so only this page's matches are drawn on it; PendingTextList
                    // is set once per call, not per page.
                    ScannedLines = new List<ScannedLine>();
                    var curPage = oPDFEditor.GetPage(page);
                    if (curPage != null)
                    {
                        // The filter calls TextReplacerMODDED for each text fragment on the page,
                        // and that callback fills ScannedLines.
                        var pdfTextFilter = new PdfTextFilter(curPage, TextReplacerMODDED);
                        bool terminated = false;

                        // After one second this task cancels the filter if Process has not
                        // returned. Process runs on this thread and terminated is raised as soon
                        // as it does; the wait then gives the task at most 1.25 s to finish.
                        Task write = Task.Factory.StartNew(() =>
                        {
                            Thread.Sleep(1000);
                            if (!terminated)
                            {
                                pdfTextFilter?.Cancel();
                            }
                            return;
                        }
                        );
                        pdfTextFilter.Process();
                        terminated = true;
                        write.Wait(1250);

                        foreach (ScannedLine line in ScannedLines)
                        {
                            // Lines whose first fragment is null or blank are skipped; AddLine
                            // always puts the matching fragment first.
                            if (line.TextList[0] == null || String.IsNullOrWhiteSpace(line.TextList[0].Text))
                                continue;

                            var g = curPage.Graphics;
                            var font = new PDFFont(new Font("Arial", 20f), false);
                            var flistFont = new PDFFont(new Font("Arial", 8), false);

                            var x1 = line.TextList[0].BaselineStart.X;
                            // Width mirrors the left position: on a 595-wide page a placeholder at
                            // x 100 gives 595 - 200 = 395.
                            var maxWidth = curPage.Width - (x1 * 2);
                            // The switch compares the whole text of the first fragment, so a
                            // fragment holding a key together with other text was recorded by the
                            // callback but matches no case here and gets nothing drawn.
                            switch (line.TextList[0].Text)
                            {
                                case "{ASSINATURA_UTENTE}":
                                case "{A-SUA-ASSINATURA-VAI-FICAR-AQUI}":

                                    // Worked example on a 595-wide page: a placeholder at x 400
                                    // gives 595 - 800 = -205, so the width becomes 595 - 480 =
                                    // 115; if the placeholder text itself is 150 wide, the width
                                    // is raised to 150.
                                    if (maxWidth < 0)
                                    {
                                        maxWidth = curPage.Width - (line.TextList[0].BaselineStart.X + 80);
                                    }
                                    if (maxWidth < line.TextList[0].TextWidth)
                                    {
                                        maxWidth = line.TextList[0].TextWidth;
                                    }

                                    // The box starts at the placeholder's baseline start and is 40
                                    // high; the image is zoomed to fit it.
                                    RectangleF bounds7 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                        line.TextList[0].BaselineStart.Y,
                                                                        maxWidth,
                                                                        40);


                                    g.DrawImage(signImage,
                                                bounds7.X,
                                                bounds7.Y,
                                                bounds7.Width,
                                                bounds7.Height,
                                                PictureAlignment.Default,
                                                SizeMode.Zoom);



                                    // Any drawn client image counts as success, even if no other
                                    // placeholder was found.
                                    result = true;
                                    break;
                                case "{A-ASSINATURA-DIGITAL-VAI-FICAR-AQUI}":
                                    // Without a loaded certificate this placeholder adds nothing
                                    // and does not count toward success.
                                    if (pDigitalSig != null)
                                    {
                                        if (maxWidth < 0)
                                        {
                                            maxWidth = curPage.Width - (line.TextList[0].BaselineStart.X + 80);
                                        }
                                        if (maxWidth < line.TextList[0].TextWidth)
                                        {
                                            maxWidth = line.TextList[0].TextWidth;
                                        }

                                        RectangleF bounds9 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                            line.TextList[0].BaselineStart.Y,
                                                                            maxWidth,
                                                                            40);

                                        PdfSignatureField pdfSignClient = g.AddDigitalSignature("pDocSigner_Client", bounds9,
                                                                                                flistFont, 8);
                                        pdfSignClient.ToolTip = "Assinatura do Cliente";
                                        pdfSignClient.Bounds = bounds9;
                                        pdfSignClient.DigitalSignature = pDigitalSig;

                                        result = true;
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Nothing was placed on any page, so the document is rejected instead of being
                // saved unsigned.
                if (!result)
                {
                    throw new Exception("Assinatura não encontrada no ficheiro PDF.");
                }

                // disable all except printing
                if (oPDFEditor.SecurityManager == null)
                    oPDFEditor.SecurityManager = new SecurityManager();
                oPDFEditor.SecurityManager.AllowEdit = false;
                oPDFEditor.SecurityManager.AllowFormFilling = false;
                oPDFEditor.SecurityManager.AllowPrint = true;

                pdfDocSigned = oPDFEditor.SavePDF();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
            }
            return pdfDocSigned;
        }

        /// <summary>
        /// Prepares a contract for later signing by scanning every page for manager, client and
        /// combined signature placeholders, seven parq placeholders and consent keys. At each match
        /// it adds an empty signature field or checkbox at the baseline. At least one
        /// {ASSINATURA_UTENTE} must be found or it throws. Unlike the other methods, it sets no
        /// security permissions before saving.
        /// </summary>
        public byte[] SetDocumentSignaturesAndParQFields(byte[] docBytes, string filePath, List<ConsentReport> consents = null)
        {
            var result = false;
            byte[] pdfDocSigned = null;

            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUICulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");

                // Doc document
                var oPDFEditor = new PDFEditor();
                oPDFEditor.Compress = true;
                oPDFEditor.Version = PDFVersion.Version14;
                oPDFEditor.Creator = "RALNENOR";
                oPDFEditor.LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY";

                System.IO.Stream doc = null;
                if (docBytes == null)
                {
                    doc = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
                }
                else
                {
                    doc = new System.IO.MemoryStream(docBytes);
                }

                using (doc) oPDFEditor.ReadPdf(doc);

                // Signature keys come first in the list, so a fragment containing both a signature
                // key and a parq key is recorded under the signature key.
                Keys = new List<string> {
                    "{ASSINATURA_GESTOR}", "{ASSINATURA_UTENTE}", "{ASSINATURAS}",
                    // PARQ YES/NOT her
                    "{parq_cardio}", "{parq_peitocom}", "{parq_peitosem}", "{parq_equilibrio}", "{parq_ossos}", "{parq_pressao}", "{parq_outra}"
                };
                PendingTextList = new List<PendingText>();

                // Client consents
                if (consents != null && consents.Count > 0)
                {
                    // Each cons_id is appended as a key as it stands; a checkbox is only added
                    // below for a matched fragment whose text contains "{cons_", so nothing is
                    // placed for ids that don't appear in the text in that form.
                    consents.ForEach(e => { Keys.Add(e.cons_id); });
                }

                // Loop pelas paginas para verificar se tem termos para ser trocados na pagina
                for (int page = 1; page <= oPDFEditor.Pages.Count; page++)
                {
                    ScannedLines = new List<ScannedLine>();
                    var curPage = oPDFEditor.GetPage(page);
                    if (curPage != null)
                    {
                        var pdfTextFilter = new PdfTextFilter(curPage, TextReplacerMODDED);
                        bool terminated = false;

                        // failsafe
                        Task write = Task.Factory.StartNew(() =>
                        {
                            // Same cancel task as in the image method, with a three-second delay
                            // and a 3.25 s wait.
                            Thread.Sleep(3000);
                            if (!terminated)
                            {
                                pdfTextFilter?.Cancel();
                            }
                            return;
                        }
                        );
                        pdfTextFilter.Process();
                        terminated = true;
                        write.Wait(3250);

                        // font
                        var font = new PDFFont(new Font("Arial", 20f), false);
                        var flistFont = new PDFFont(new Font("Arial", 8), false);

                        // inject stuff
                        foreach (ScannedLine line in ScannedLines)
                        {
                            if (line.TextList[0] == null || String.IsNullOrWhiteSpace(line.TextList[0].Text))
                                continue;

                            var g = curPage.Graphics;

                            var x = line.TextList[0].BaselineStart.X;
                            var maxWidth = curPage.Width - (x * 2);
                            // maxWidth keeps the mirrored width, and each case adjusts the copy
                            // maxWidth_.
                            var maxWidth_ = maxWidth;

                            switch (line.TextList[0].Text)
                            {
                                case "{ASSINATURA_GESTOR}":

                                    if (maxWidth_ < 0)
                                    {
                                        maxWidth_ = curPage.Width - (line.TextList[0].BaselineStart.X + 80);
                                    }
                                    if (maxWidth_ < line.TextList[0].TextWidth)
                                    {
                                        maxWidth_ = line.TextList[0].TextWidth;
                                    }

                                    RectangleF bounds4 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                        line.TextList[0].BaselineStart.Y,
                                                                        maxWidth_, 40);

                                    PdfSignatureField pdfSignMang = g.AddDigitalSignature("pDocSigner_Manager", bounds4, font, 20);
                                    pdfSignMang.ToolTip = "Assinatura do Gestor";
                                    pdfSignMang.Bounds = bounds4;

                                    // continue skips the consent check after the switch; every
                                    // handled case ends this way.
                                    continue;

                                case "{ASSINATURA_UTENTE}":
                                    // Only this placeholder counts as success; a document with
                                    // only {ASSINATURAS} still fails below.
                                    result = true;

                                    if (maxWidth_ < 0)
                                    {
                                        maxWidth_ = curPage.Width - (line.TextList[0].BaselineStart.X + 80);
                                    }
                                    if (maxWidth_ < line.TextList[0].TextWidth)
                                    {
                                        maxWidth_ = line.TextList[0].TextWidth;
                                    }

                                    RectangleF bounds5 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                        line.TextList[0].BaselineStart.Y,
                                                                        maxWidth_, 40);

                                    // The client field gets 20pt Arial settings, where the digital
                                    // placeholder in the image method uses 8pt.
                                    PdfSignatureField pdfSignClient = g.AddDigitalSignature("pDocSigner_Client", bounds5, font, 20);
                                    pdfSignClient.ToolTip = "Assinatura do Cliente";
                                    pdfSignClient.Bounds = bounds5;

                                    continue;

                                case "{ASSINATURAS}":

                                    if (maxWidth_ < 0)
                                    {
                                        maxWidth_ = curPage.Width - (line.TextList[0].BaselineStart.X + 80);
                                    }
                                    if (maxWidth_ < line.TextList[0].TextWidth)
                                    {
                                        maxWidth_ = line.TextList[0].TextWidth;
                                    }

                                    // Each half comes from the mirrored maxWidth: at x 100 on a
                                    // 595-wide page, maxWidth 395 gives halfSize 187.5. The
                                    // manager box then spans x 100 to 287.5 and the client box
                                    // starts at 297.5, both 187.5 wide and 20 high, raised 18
                                    // above the baseline.
                                    var halfSize = (maxWidth / 2) - 10;
                                    maxWidth_ = halfSize;

                                    RectangleF bounds6 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                        line.TextList[0].BaselineStart.Y - 18,
                                                                        maxWidth_, 20);

                                    PdfSignatureField pdfSignManag = g.AddDigitalSignature("pDocSigner_Manager", bounds6, font, 20);
                                    pdfSignManag.ToolTip = "Assinatura do Gestor";
                                    pdfSignManag.Bounds = bounds6;

                                    RectangleF bounds6_2 = new RectangleF(line.TextList[0].BaselineStart.X + halfSize + 10,
                                                                          line.TextList[0].BaselineStart.Y - 18,
                                                                          maxWidth_, 20);

                                    PdfSignatureField pdfSignClient2 = g.AddDigitalSignature("pDocSigner_Client", bounds6_2, font, 20);
                                    pdfSignClient2.ToolTip = "Assinatura do Cliente";
                                    pdfSignClient2.Bounds = bounds6_2;

                                    continue;

                                case "{parq_cardio}":
                                case "{parq_peitocom}":
                                case "{parq_peitosem}":
                                case "{parq_equilibrio}":
                                case "{parq_ossos}":
                                case "{parq_pressao}":
                                case "{parq_outra}":


                                    // A 20x20 box raised 10 above the baseline so it straddles the
                                    // text line.
                                    RectangleF bounds7 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                        line.TextList[0].BaselineStart.Y - 10,
                                                                        20,
                                                                        20);

                                    // The name drops the braces: "{parq_cardio}" becomes
                                    // "chk_parq_cardio".
                                    PdfCheckBox checkBox = g.AddPdfCheckBox("chk_" + line.TextList[0].Text.Substring(1, line.TextList[0].Text.Length - 2), bounds7);
                                    checkBox.ToolTip = "Marque se a resposta à pergunta for SIM";
                                    checkBox.Bounds = bounds7;

                                    continue;
                            }

                            // Reached by every line the switch did not handle. Example: "{cons_7}"
                            // yields a 15x15 box raised 5 above the baseline, named "chk_cons_7".
                            if (line.TextList[0].Text.Contains("{cons_"))
                            {
                                RectangleF bounds8 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                    line.TextList[0].BaselineStart.Y - 5,
                                                                    15,
                                                                    15);

                                PdfCheckBox checkBox = g.AddPdfCheckBox("chk_" + line.TextList[0].Text.Substring(1, line.TextList[0].Text.Length - 2), bounds8);
                                checkBox.ToolTip = "Marque se a resposta à pergunta for SIM";
                                checkBox.Bounds = bounds8;
                            }
                        }
                    }
                }

                if (!result)
                {
                    // The signature fields and checkboxes already added are discarded with the
                    // unsaved editor.
                    throw new Exception("Assinatura não encontrada no ficheiro PDF.");
                }

                // Saved without setting SecurityManager permissions.
                pdfDocSigned = oPDFEditor.SavePDF();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
            }
            return pdfDocSigned;
        }
        #endregion


        /// <summary>
        /// Marks consent answers in an existing document. It builds one "{cons_&lt;id&gt;}" key per
        /// id in consentsLst, scans each page, and at each match adds a read-only checkbox that is
        /// ticked when the id is in userConsents. The document is then limited to printing and
        /// saved. With an empty consentsLst there are no keys, nothing is placed, and the document
        /// is still saved with the restrictions.
        /// </summary>
        public byte[] SetConsentsChecks(byte[] docBytes, string filePath, List<string> consentsLst, List<string> userConsents)
        {
            byte[] pdfDocSigned = null;

            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUICulture = Thread.CurrentThread.CurrentUICulture;

            try
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB");

                // Doc document
                var oPDFEditor = new PDFEditor();
                oPDFEditor.Compress = true;
                oPDFEditor.Version = PDFVersion.Version14;
                oPDFEditor.Creator = "RALNENOR";
                oPDFEditor.LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY";

                System.IO.Stream doc = null;
                if (docBytes == null)
                {
                    doc = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
                }
                else
                {
                    doc = new System.IO.MemoryStream(docBytes);
                }

                using (doc) oPDFEditor.ReadPdf(doc);

                Keys = new List<string> { };
                // consentsLst must not be null because it is enumerated here; userConsents is
                // queried once for each match.
                foreach (string id in consentsLst)
                {
                    // Example: id "12" becomes the key "{cons_12}".
                    Keys.Add("{cons_" + id + "}");
                }

                PendingTextList = new List<PendingText>();

                // Loop pelas paginas para verificar se tem termos para ser trocados na pagina
                for (int page = 1; page <= oPDFEditor.Pages.Count; page++)
                {
                    ScannedLines = new List<ScannedLine>();
                    var curPage = oPDFEditor.GetPage(page);
                    if (curPage != null)
                    {
                        var pdfTextFilter = new PdfTextFilter(curPage, TextReplacerMODDED);
                        bool terminated = false;

                        Task write = Task.Factory.StartNew(() =>
                        {
                            Thread.Sleep(1000);
                            if (!terminated)
                            {
                                pdfTextFilter?.Cancel();
                            }
                            return;
                        }
                        );
                        pdfTextFilter.Process();
                        terminated = true;
                        write.Wait(1250);

                        foreach (ScannedLine line in ScannedLines)
                        {
                            if (line.TextList[0] == null || String.IsNullOrWhiteSpace(line.TextList[0].Text))
                                continue;
                            var g = curPage.Graphics;

                            // Every found line gets a checkbox, since each line comes from one of
                            // the consent keys; 20x20, raised 10 above the baseline.
                            RectangleF bounds8 = new RectangleF(line.TextList[0].BaselineStart.X,
                                                                line.TextList[0].BaselineStart.Y - 10,
                                                                20,
                                                                20);

                            // The name strips the first and last characters, so it expects the
                            // fragment to be exactly the key: "{cons_12}" gives "chk_cons_12".
                            PdfCheckBox checkBox = g.AddPdfCheckBox("chk_" + line.TextList[0].Text.Substring(1, line.TextList[0].Text.Length - 2), bounds8);
                            // The id is the text between "{cons_" and the next "}": "{cons_12}"
                            // splits into "" and "12}", and splitting "12}" at "}" gives "12".
                            var id = line.TextList[0].Text.Split(new[] { "{cons_" }, StringSplitOptions.None)[1].Split('}')[0];
                            // Read-only, so the stored answer cannot be changed in the form; the
                            // tooltip mirrors the checked state.
                            checkBox.ReadOnly = true;
                            checkBox.Checked = id != null ? userConsents.Contains(id) : false;
                            checkBox.ToolTip = checkBox.Checked ? "Consentimento marcado" : "Consentimento não marcado";
                            checkBox.Bounds = bounds8;
                        }
                    }
                }

                // disable all except printing
                if (oPDFEditor.SecurityManager == null)
                    oPDFEditor.SecurityManager = new SecurityManager();
                oPDFEditor.SecurityManager.AllowEdit = false;
                oPDFEditor.SecurityManager.AllowFormFilling = false;
                oPDFEditor.SecurityManager.AllowPrint = true;

                pdfDocSigned = oPDFEditor.SavePDF();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
            }
            return pdfDocSigned;
        }

        // Função que serve para verificar se existe algum termo na página (Tem uso no char do PDF)
        private string TextReplacerMODDED(PageTextInfo txtFindInfo, out bool doReplace, out PDFFont font, out float fontsize, out bool isMultiline)
        {
            var font_ = new PDFFont(new Font("Arial", 10f, FontStyle.Regular), false);
            var result = "";
            doReplace = false;
            font = null;
            // Defaults for a fragment that matches nothing: no replacement, no font, size -1.
            fontsize = -1;
            isMultiline = false;

            //Debug
            var v1 = txtFindInfo.BaselineStart;
            var v2 = txtFindInfo.BaselineEnd;
            float width = txtFindInfo.TextWidth;

            var txt = txtFindInfo.Text;

            // The copy is taken before matching, so each pending fragment gets its own list that
            // AddLine can shrink without touching Keys.
            List<string> copy = new List<string>(Keys);
            var found = false;
            foreach (var key in Keys)
            {
                if (txt.Contains(key))
                {
                    AddLine(key, ref txtFindInfo);
                    found = true;
                    font = font_;
                    fontsize = 10f;
                    doReplace = true;
                    isMultiline = true;
                    break;
                }
            }

            if (!found)
            {
                // With no keys, e.g. an empty consent list, nothing is stored as pending.
                if (copy.Count > 0)
                {
                    PendingTextList.Add(new PendingText(copy, txtFindInfo));
                }
            }
            return result;
        }

        /// <summary>
        /// Starts a new line with the matched fragment first, then checks pending fragments newest
        /// first. A pending fragment that still lists this key loses that key, and if it lies on
        /// the same baseline to the right of the match it joins the line and leaves the pending
        /// list. Fragments with no keys left are dropped, so each key can claim a pending fragment
        /// at most once.
        /// </summary>
        private void AddLine(string key, ref PageTextInfo txtFindInfo)
        {
            var newLine = new ScannedLine(key);
            newLine.TextList.Add(txtFindInfo);
            ScannedLines.Add(newLine);

            if (PendingTextList.Count > 0)
            {
                // Walking backward keeps the lower indices valid after RemoveAt.
                for (int i = PendingTextList.Count - 1; i >= 0;)
                {
                    PendingText txt = PendingTextList[i];
                    if (txt.KeywordsToCheck.Count > 0 && txt.KeywordsToCheck.Contains(key))
                    {
                        txt.KeywordsToCheck.Remove(key);
                        // Both arguments are PageTextInfo, so this calls the static coordinate
                        // test below, not the list overload.
                        if (IsSameLine(ref txtFindInfo, ref txt.TextFindInfo))
                        {
                            newLine.TextList.Add(txt.TextFindInfo);
                            PendingTextList.RemoveAt(i);
                            // This decrement stands in for the one at the end of the loop, which
                            // continue skips.
                            i--;
                            continue;
                        }
                    }

                    if (txt.KeywordsToCheck.Count == 0)
                    {
                        PendingTextList.RemoveAt(i);
                    }

                    i--;
                }
            }
        }

        /// <summary>
        /// Adds a fragment to the newest stored line whose first fragment shares its baseline. Each
        /// line passed over on the way has its key removed from keywordsToCheck.
        /// </summary>
        private bool IsSameLine(ref PageTextInfo curTextFindInfo, ref List<string> keywordsToCheck)
        {
            if (curTextFindInfo == null)
            {
                return false;
            }
            //check if exists in the existing assigned lines
            for (int i = ScannedLines.Count - 1; i >= 0; i--)
            {
                ScannedLine t = ScannedLines[i];
                PageTextInfo memTextFindInfo = t.TextList[0];
                //check if is in the same Y region
                if (IsSameLine(ref memTextFindInfo, ref curTextFindInfo))
                {
                    t.TextList.Add(curTextFindInfo);
                    return true;
                }
                else
                {
                    keywordsToCheck.Remove(t.Key);
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether cur continues mem's line: cur must start at or beyond the right end of
        /// mem's text, and its start point must lie within distance 1 of the line through mem's
        /// baseline start and end.
        /// </summary>
        private static bool IsSameLine(ref PageTextInfo memTextFindInfo, ref PageTextInfo curTextFindInfo)
        {
            //For text on the same baseline
            if (memTextFindInfo == null || curTextFindInfo == null)
            {
                return false;
            }

            // check if the text found is to the right
            if (curTextFindInfo.BaselineStart.X < (memTextFindInfo.BaselineStart.X + memTextFindInfo.TextWidth))
            {
                return false;
            }

            //Calculate distance of the point to the line
            Vector v1 = new Vector(memTextFindInfo.BaselineStart.X, memTextFindInfo.BaselineStart.Y, 1f);
            Vector v2 = new Vector(memTextFindInfo.BaselineEnd.X, memTextFindInfo.BaselineEnd.Y, 1f);
            Vector p0 = new Vector(curTextFindInfo.BaselineStart.X, curTextFindInfo.BaselineStart.Y, 1f);

            // Taking Cross and LengthSquared as cross product and squared length, all three points
            // have z 1, so the differences are planar and this is the squared distance from p0 to
            // the baseline. Example: for baseline (100,700)-(200,700) and p0 (210,700.5), the
            // cross gives 100 × -0.5 = -50, which squares to 2500, and 2500 / 100² = 0.25, so it
            // is the same line; at y 702 the result is 4, so it is not.
            float distLineToPoint = v2.Subtract(v1).Cross(v1.Subtract(p0)).LengthSquared / v2.Subtract(v1).LengthSquared;
            if (distLineToPoint <= 1.0f) //is a value higher than 0.00f to avoid precision issues
            {
                return true;
            }
            return false;
        }
    }
}
