using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Form;

using ESPORT.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Globalization;
using System.Threading;

namespace ESPORT.BLL.Contracts
{
    public class ElectronicSignature : ISignature
    {
        public SignatureTypes Signature { get; set; }
        public string SignerName { get; set; }
        public string Reason { get; set; }
        public string Location { get; set; }
        public Image SignatureImage { get; set; }
        public byte[] CertificateData { get; set; }
        public string CertificatePass { get; set; }
    }

    /// <summary>
    /// Stamps signature images, fills questionnaire boxes, attaches the certificate signature and
    /// locks the PDF.
    /// </summary>
    public class ESigner
    {
        // Sign a pdf file with a signature or a certificate, or both.
        // The "fields to sign" are marked/added one by one.
        // They will be named up to "scribe_signature1" and so on.
        // Parameters:
        // pdfBytes         - the pdf file data
        // signFieldName    - the name of the concrete PdfSignature form field in the acroform that is "reserved/expected" for the client to sign
        // signature        - the electronic signature or the certificate signature attributes, including static signature image and data
        // parQ             - the parQ data, with each filled value (checkbox marked set to true)
        // consData         - the consent data, each fill set to a checkbox marked
        // succeded         - if the pdf signing succeeded.
        public byte[] GetPDFSigned(byte[] pdfBytes, string signFieldName, ISignature signature, ParQData parQ, ConsentData consData, out bool succeded)
        {
            // create a mem file for the output pdf to be
            byte[] pdfDocSigned = null;

            // create a new digital signature
            PDFDigitalSignature digitalSignature = new PDFDigitalSignature();
            // A missing certificate or wrong password is swallowed. Signing still proceeds, with
            // the images but no certificate.
            try
            {
                digitalSignature.X509Certificate = new X509Certificate2(signature.CertificateData, signature.CertificatePass);
            }
            catch
            {
                //no certificate digital signature. do not care.
            }

            // Local server time, not UTC.
            digitalSignature.Date = DateTime.Now;
            digitalSignature.Location = signature.Location;
            digitalSignature.Reason = signature.Reason;
            digitalSignature.ContactInfo = signature.SignerName;

            //hardcode these
            digitalSignature.DetachSignature = false;
            digitalSignature.RootTrusted = false;

            var signImage = signature.SignatureImage;

            try
            {
                pdfDocSigned = SignPdf(pdfBytes, signFieldName, signImage, digitalSignature, parQ, consData, out succeded);
                // The method returns only when succeded is true. Every failure ends in an
                // exception instead.
                if (!succeded)
                {
                    throw new Exception("A assinatura do documento falhou.");
                }
            }
            catch (Exception ex)
            {
                // This also wraps the exception thrown just above, so the message can appear
                // twice, with the cause in the inner exception.
                throw new Exception("A assinatura do documento falhou.", ex);
            }


            return pdfDocSigned;
        }

        // edit form parts, adds the consent values checked when person signs the document
        // originally to sign documents there was a need to save consent boxes checked
        public byte[] EditPdfConsents(byte[] inputPdfByteArray, ConsentData consData)
        {
            // create a new mem file for the output pdf to be
            byte[] pdfDocEdited = null;

            // create a new pdf edit object with data from the document

            try
            {
                using (Stream inputPdfFileStream = new MemoryStream(inputPdfByteArray))
                {
                    PDFEditor pdfEditor = new PDFEditor()
                    {
                        LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY"
                    };

                    pdfEditor.ReadPdf(inputPdfFileStream);

                    // The output is always written as PDF 1.5, whatever version the input had.
                    pdfEditor.Version = PDFVersion.V1_5;

                    PdfForm acroForm = pdfEditor.Form;

                    // With no consent values the boxes are left untouched, but the file is still
                    // re-saved.
                    if (consData != null && consData.ConsentValues != null && consData.ConsentValues.Count > 0)
                    {
                        FillConsentData(acroForm, consData, false); //it comes editable, left as an option of the document.
                    }

                    pdfDocEdited = pdfEditor.SavePDF();

                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error processing PDF editing, see inner exception", ex);
            }

            return pdfDocEdited;
        }

        /// <summary>
        /// Extracts embedded files inside of a PDF
        /// </summary>
        /// <param name="pdfBytes"></param>
        /// <returns></returns>
        public IEnumerable<byte[]> ExtractFiles(byte[] pdfBytes)
        {
            LinkedList<byte[]> res = new LinkedList<byte[]>();

            using (Stream inputPdfFileStream = new MemoryStream(pdfBytes))
            {
                PDFEditor pdfEditor = new PDFEditor()
                {
                    LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY"
                };

                pdfEditor.ReadPdf(inputPdfFileStream);

                pdfEditor.Version = PDFVersion.V1_5;

                PdfForm acroForm = pdfEditor.Form;

                foreach (PdfEmbeddedFile pdfEmbeddedFile in pdfEditor.EmbeddedFiles)
                {
                    string fileName = pdfEmbeddedFile.FileName;
                    string mimeInPdf = pdfEmbeddedFile.MimeType;
                    byte[] contentFile = pdfEmbeddedFile.Bytes;

                    Type subType = pdfEmbeddedFile.GetType();

                    res.AddLast(contentFile);
                }
            }

            return res;
        }

        private byte[] SignPdf(byte[] pdfBytes, string signFieldName, Image signImage, PDFDigitalSignature digitalSignature, ParQData parQ, ConsentData consData, out bool succeded)
        {
            // create a mem file for the output pdf to be
            byte[] pdfDocSigned = null;
            // Preset so the out parameter is assigned even if the task throws.
            succeded = false;
            // create a new pdf edit object with data from the document
            // this will be used to sign the document later on

            bool localSucceded = false;

            // Runs on a pool thread set to en-GB, so the PDF library formats dates and numbers the
            // same whatever the caller's culture. The finally block restores the pool thread's
            // culture.
            var t = Task.Factory.StartNew(() =>
            {
                CultureInfo oldCi = Thread.CurrentThread.CurrentCulture;
                CultureInfo oldUi = Thread.CurrentThread.CurrentUICulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");

                try
                {
                    using (Stream inputPdfFileStream = new MemoryStream(pdfBytes))
                    {
                        PDFEditor pdfEditor = new PDFEditor()
                        {
                            LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY"
                        };

                        pdfEditor.ReadPdf(inputPdfFileStream);

                        pdfEditor.Version = PDFVersion.V1_5;

                        pdfEditor.DigitalSignature = digitalSignature;

                        PdfForm acroForm = pdfEditor.Form;

                        // The questionnaire is written only when at least one answer is true.
                        if (parQ != null && HasParQFields(parQ))
                        {
                            FillParQData(acroForm, parQ);
                        }

                        // Probes scribe_signature1, 2, … up to 50. Gaps before the first hit are
                        // skipped, the first missing name after a hit ends the search, and with no
                        // hits all 50 names are tried. For example, with fields 2, 3 and 5, field
                        // 5 is never reached.
                        int counter = 0;
                        bool notFound = false, found = false;
                        while (!notFound && counter < 50)
                        {
                            // The pre-increment makes the first name tried scribe_signature1.
                            PdfField pdfField = acroForm?.GetField("scribe_signature" + (++counter).ToString(), false);
                            if (pdfField != null && pdfField is PdfSignatureField)
                            {
                                found = true;

                                RectangleF rect = pdfField.Bounds;
                                PdfPage pdfPage = pdfField.Page;
                                PdfGraphics pdfGraphics1 = pdfPage.Graphics;

                                //1.Create the signature appearance object
                                PdfAppearance signAppearance = new PdfAppearance(rect.Width, rect.Height);

                                // distance for processing
                                float dist = 0f;
                                float offsetX = dist;
                                float offsetY = dist;
                                // With dist at 0 the image box equals the field bounds, for
                                // example 150×40 for a 150×40 field.
                                float sizeW = rect.Width - 2 * dist;
                                float sizeH = rect.Height - 2 * dist; ;

                                //add the image
                                signAppearance.Graphics.DrawImage(signImage, offsetX, offsetY, sizeW, sizeH, PictureAlignment.Centered, SizeMode.Zoom);

                                //2.Set the signature appearance object created     
                                pdfField.SetAppearance(AppearanceType.Normal, signAppearance);
                            }
                            else
                            {
                                notFound = found;
                            }
                        }

                        // sign the field of the signature
                        PdfField pdfSignatureField = acroForm?.GetField(signFieldName, false);
                        // succeded becomes true only when signFieldName names a signature field.
                        // Otherwise the PDF is still produced, but the caller throws.
                        if (pdfSignatureField != null && pdfSignatureField is PdfSignatureField)
                        {
                            // get the signature field on the form
                            PdfSignatureField digSigField = (PdfSignatureField)pdfSignatureField;

                            // associate the digital signature with the form field
                            digSigField.DigitalSignature = digitalSignature;

                            // create a new appearance with the same size of the signature field
                            RectangleF recSign = digSigField.Bounds;
                            // The appearance is left empty, so this field shows nothing visible
                            // beyond the stamped images.
                            PdfAppearance appearance = new PdfAppearance(recSign.Width, recSign.Height);

                            // show the appearance of the signature form field
                            digSigField.SetAppearance(AppearanceType.Normal, appearance);

                            localSucceded = true;
                        }

                        //set security to its default value
                        if (pdfEditor.SecurityManager == null)
                        {
                            pdfEditor.SecurityManager = new SecurityManager();
                        }
                        pdfEditor.SecurityManager.AllowEdit = false;
                        pdfEditor.SecurityManager.AllowFormFilling = false;
                        pdfEditor.SecurityManager.AllowPrint = true;

                        pdfDocSigned = pdfEditor.SavePDF();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Error processing PDF signing, see inner exception", ex);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = oldCi;
                    Thread.CurrentThread.CurrentUICulture = oldUi;
                }
            });

            // Blocks the caller. An exception inside the task reaches GetPDFSigned as an
            // AggregateException.
            t.Wait();

            // Copied from the captured local after Wait, because an out parameter cannot be used
            // inside the lambda.
            succeded = localSucceded;

            return pdfDocSigned;
        }


        /// <summary>
        /// fill the form fields "cons_xx" with True or leaves false, and sets its read only too.
        /// </summary>
        /// <param name="pdfForm"></param>
        /// <param name="consData"></param>
        /// <param name="readOnly"></param>
        private void FillConsentData(PdfForm pdfForm, ConsentData consData, bool readOnly)
        {
            if (pdfForm != null && consData != null)
            {
                if (consData.ConsentValues!=null)
                {
                    foreach (var consent in consData.ConsentValues)
                    {
                        string formFieldId = consent.Item1;  // it Should be the number of the consent too.
                        PdfField pdfField = pdfForm?.GetField(formFieldId, false);

                        // Missing names and fields that are not checkboxes are ignored.
                        if (pdfField != null && pdfField is PdfCheckBox)
                        {
                            PdfCheckBox consBox = (PdfCheckBox)pdfField;

                            // False values are also written, so an already ticked box can be
                            // cleared.
                            consBox.Checked = consent.Item2;
                            consBox.ReadOnly = readOnly;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// fill the form fields "PARQ_xx" with True or leaves false, and sets its read only too.
        /// </summary>
        /// <param name="pdfForm"></param>
        /// <param name="parQ"></param>
        private void FillParQData(PdfForm pdfForm, ParQData parQ)
        {
            if (pdfForm != null && parQ != null)
            {
                if (parQ.ParQ != null)
                {
                    foreach (var parq in parQ.ParQ)
                    {
                        var val = parq.Item2;
                        // Only true answers are written. False ones leave the box as it was in the
                        // template.
                        if (val)
                        {
                            string formFieldId = parq.Item1;  // it Should be the number of the consent too.
                            PdfField pdfField = pdfForm?.GetField(formFieldId, false);

                            if (pdfField != null && pdfField is PdfCheckBox)
                            {
                                PdfCheckBox consBox = (PdfCheckBox)pdfField;

                                consBox.Checked = val;
                                consBox.ReadOnly = true; // always read only if parq is filled.
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True if any answer is true. A null or empty list gives false.
        /// </summary>
        private bool HasParQFields(ParQData parQ)
        {
            bool res = false;

            if (parQ != null)
            {
                if (parQ.ParQ != null)
                {
                    foreach (var parq in parQ.ParQ)
                    {
                        if (parq.Item2 && !res)
                        {
                            res = true; //at least one
                        }
                    }
                }
            }

            return res;
        }
    }
}
