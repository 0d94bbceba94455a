// Stands in for dbAutoTrack.PDFWriter.PDFEditor and SecurityManager (not served): opens, edits, merges, signs
// and saves existing PDFs through PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dbAutoTrack.PDFWriter.Form;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;

namespace dbAutoTrack.PDFWriter
{
    public class SecurityManager
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFormFilling { get; set; } = true;
        public bool AllowPrint { get; set; } = true;
        public bool AllowCopy { get; set; } = true;
    }

    public class PDFEditor
    {
        private PdfDocument document;
        private PdfDocument importCopy;

        public bool Compress { get; set; } = true;
        public PDFVersion Version { get; set; } = PDFVersion.Version14;
        public string Creator { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public string LicenseKey { get; set; }
        public PDFDigitalSignature DigitalSignature { get; set; }
        public SecurityManager SecurityManager { get; set; }
        public PageCollection Pages { get; } = new PageCollection();
        public List<PdfEmbeddedFile> EmbeddedFiles { get; } = new List<PdfEmbeddedFile>();

        /// <summary>The document's form, or null when it has none.</summary>
        public PdfForm Form => document?.AcroForm == null ? null : new PdfForm(this, document.AcroForm);

        internal PdfDocument PdfDocument => document;

        public void CreateNewDocument()
        {
            document = new PdfDocument();
            Pages.Clear();
        }

        public void ReadPdf(Stream stream) => ReadPdf(stream, null, false);

        public void ReadPdf(Stream stream, string password, bool repair)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            ms.Position = 0;
            document = password == null ? PdfReader.Open(ms, PdfDocumentOpenMode.Modify) : PdfReader.Open(ms, password, PdfDocumentOpenMode.Modify);
            importCopy = null;
            Pages.Clear();
            for (int i = 0; i < document.Pages.Count; i++)
                Pages.Add(new Form.PdfPage(this, document.Pages[i], i));
            EmbeddedFiles.Clear();
            EmbeddedFiles.AddRange(PdfEmbeddedFile.Read(document));
        }

        /// <summary>Page by number, from 1; null when there is no such page.</summary>
        public Page GetPage(int pageNumber) => pageNumber >= 1 && pageNumber <= Pages.Count ? Pages[pageNumber - 1] : null;

        /// <summary>Appends a page: one read by another editor is copied with what was drawn on it, a new one is drawn here.</summary>
        public void AddPage(Page page)
        {
            if (document == null) CreateNewDocument();
            PdfSharp.Pdf.PdfPage added;
            if (page.Editor != null)
                added = document.AddPage(page.Editor.ImportCopy().Pages[page.Index]);
            else
            {
                added = document.AddPage();
                added.Width = XUnit.FromPoint(page.Width);
                added.Height = XUnit.FromPoint(page.Height);
                page.Render(document, added);
            }
            Pages.Add(new Form.PdfPage(this, added, Pages.Count));
        }

        /// <summary>This editor's document as it now stands, opened for import into another document.</summary>
        internal PdfDocument ImportCopy()
        {
            if (importCopy == null)
            {
                var ms = new MemoryStream(SavePDF());
                importCopy = PdfReader.Open(ms, PdfDocumentOpenMode.Import);
            }
            return importCopy;
        }

        public byte[] SavePDF()
        {
            using (var ms = new MemoryStream())
            {
                SavePDF(ms);
                return ms.ToArray();
            }
        }

        public void SavePDF(Stream stream)
        {
            if (document == null) CreateNewDocument();
            if (!string.IsNullOrEmpty(Creator)) document.Info.Creator = Creator;
            if (!string.IsNullOrEmpty(Title)) document.Info.Title = Title;
            if (!string.IsNullOrEmpty(Author)) document.Info.Author = Author;
            document.Options.CompressContentStreams = Compress;
            document.Version = Version == PDFVersion.Version13 ? 13
                : Version == PDFVersion.V1_5 || Version == PDFVersion.Version15 ? 15
                : Version == PDFVersion.v16 || Version == PDFVersion.Version16 || Version == PDFVersion.V1_6 ? 16
                : Version == PDFVersion.V1_7 ? 17 : 14;
            if (SecurityManager != null)
            {
                var s = document.SecuritySettings;
                s.OwnerPassword = Guid.NewGuid().ToString("N");
                s.PermitModifyDocument = SecurityManager.AllowEdit;
                s.PermitAssembleDocument = SecurityManager.AllowEdit;
                s.PermitAnnotations = SecurityManager.AllowFormFilling;
                s.PermitFormsFill = SecurityManager.AllowFormFilling;
                s.PermitPrint = SecurityManager.AllowPrint;
                s.PermitFullQualityPrint = SecurityManager.AllowPrint;
                s.PermitExtractContent = SecurityManager.AllowCopy;
            }
            var signature = DigitalSignature;
            var field = Pages.SelectMany(p => p.NewFields).OfType<PdfSignatureField>().FirstOrDefault();
            foreach (var page in Pages.Where(p => p.Source != null))
                page.Flush(document);
            if (signature?.X509Certificate != null)
            {
                var options = new DigitalSignatureOptions
                {
                    ContactInfo = signature.ContactInfo,
                    Location = signature.Location,
                    Reason = signature.Reason,
                    AppName = Creator,
                    PageIndex = field == null ? 0 : Math.Max(0, Pages.IndexOf(field.OwnerPage)),
                    Rectangle = field == null ? new XRect() : new XRect(field.Bounds.X, field.OwnerPage.Height - field.Bounds.Bottom, field.Bounds.Width, field.Bounds.Height),
                };
                DigitalSignatureHandler.ForDocument(document, new PdfSharpDefaultSigner(signature.X509Certificate, PdfMessageDigestType.SHA256, null), options);
            }
            document.Save(stream, false);
            importCopy = null;
        }
    }
}
