// Stands in for dbAutoTrack.PDFWriter.Form (not served): form fields, signature fields, check boxes,
// appearances and digital signatures, read and written through PDFsharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using dbAutoTrack.PDFWriter.Graphics;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.AcroForms;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.Annotations;

namespace dbAutoTrack.PDFWriter.Form
{
    public enum AppearanceType { Normal, Rollover, Down }

    public class PDFDigitalSignature
    {
        public X509Certificate2 X509Certificate { get; set; }
        public DateTime Date { get; set; } = DateTime.Now;
        public string Location { get; set; }
        public string Reason { get; set; }
        public string ContactInfo { get; set; }
        public bool DetachSignature { get; set; }
        public bool RootTrusted { get; set; }
    }

    /// <summary>A page read by PDFEditor, as form fields name it.</summary>
    public class PdfPage : Page
    {
        internal PdfPage(PDFEditor editor, PdfSharp.Pdf.PdfPage source, int index) : base(editor, source, index) { }

        public new PdfGraphics Graphics => (PdfGraphics)base.Graphics;

        protected override PDFGraphics CreateGraphics() => new PdfGraphics(this);
    }

    public class PdfGraphics : PDFGraphics
    {
        internal PdfGraphics(Page page) : base(page) { }
    }

    /// <summary>What a field shows: drawn on its own graphics, placed over the field's bounds.</summary>
    public class PdfAppearance
    {
        public PdfAppearance(float width, float height)
        {
            Width = width;
            Height = height;
            Graphics = new PdfGraphics(new Page(width, height));
        }

        public float Width { get; }
        public float Height { get; }
        public PdfGraphics Graphics { get; }
    }

    public class PdfField
    {
        internal readonly PdfAcroField Acro;
        private string toolTip;
        private bool readOnly;

        internal PdfField(string name, Page page)
        {
            Name = name;
            Page = page as PdfPage;
            OwnerPage = page;
        }

        internal PdfField(PdfAcroField acro, PDFEditor editor)
        {
            Acro = acro;
            Name = acro.Name;
            var widget = acro.HasKids ? acro.Fields[0] : (PdfDictionary)acro;
            var pageRef = widget.Elements.GetReference("/P");
            OwnerPage = editor.Pages.FirstOrDefault(p => p.Source != null && (ReferenceEquals(p.Source, pageRef?.Value) || Annots(p.Source).Contains(widget)))
                        ?? editor.Pages.FirstOrDefault();
            Page = OwnerPage as PdfPage;
            var rect = widget.Elements.GetRectangle("/Rect");
            float h = OwnerPage?.Height ?? 842;
            Bounds = new RectangleF((float)rect.X1, h - (float)rect.Y2, (float)rect.Width, (float)rect.Height);
        }

        private static IEnumerable<PdfItem> Annots(PdfSharp.Pdf.PdfPage page)
        {
            var arr = page.Elements.GetArray("/Annots");
            return arr == null ? Enumerable.Empty<PdfItem>() : arr.Elements.Select(e => e is PdfReference r ? r.Value : e);
        }

        internal Page OwnerPage { get; }
        public string Name { get; }
        public PdfPage Page { get; }
        public RectangleF Bounds { get; set; }

        public string ToolTip
        {
            get => toolTip ?? Acro?.Elements.GetString("/TU");
            set { toolTip = value; Acro?.Elements.SetString("/TU", value ?? ""); }
        }

        public bool ReadOnly
        {
            get => Acro?.ReadOnly ?? readOnly;
            set { readOnly = value; if (Acro != null) Acro.ReadOnly = value; }
        }

        /// <summary>Draws the appearance over the field's bounds on its page.</summary>
        public void SetAppearance(AppearanceType type, PdfAppearance appearance)
        {
            if (type != AppearanceType.Normal || OwnerPage == null) return;
            var b = Bounds;
            var steps = appearance.Graphics.Steps.ToList();
            OwnerPage.Graphics.Steps.Add(g =>
            {
                var state = g.Save();
                g.TranslateTransform(b.X, b.Y);
                foreach (var step in steps) step(g);
                g.Restore(state);
            });
        }

        protected virtual void Describe(PdfDictionary field) { }

        /// <summary>Writes a field added by AddDigitalSignature/AddPdfCheckBox as a widget of the page and of the form.</summary>
        internal void Write(PdfDocument document, PdfSharp.Pdf.PdfPage page)
        {
            var field = new PdfDictionary(document);
            document.Internals.AddObject(field);
            field.Elements.SetName("/Type", "/Annot");
            field.Elements.SetName("/Subtype", "/Widget");
            field.Elements.SetString("/T", Name ?? "");
            if (!string.IsNullOrEmpty(toolTip)) field.Elements.SetString("/TU", toolTip);
            field.Elements["/Rect"] = new PdfRectangle(new XRect(Bounds.X, page.Height.Point - Bounds.Bottom, Bounds.Width, Bounds.Height));
            field.Elements.SetInteger("/F", 4);
            if (readOnly) field.Elements.SetInteger("/Ff", 1);
            field.Elements.SetReference("/P", page);
            Describe(field);

            var annots = page.Elements.GetArray("/Annots");
            if (annots == null)
            {
                annots = new PdfArray(document);
                page.Elements["/Annots"] = annots;
            }
            annots.Elements.Add(field.Reference);

            var form = document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            if (form == null)
            {
                form = new PdfDictionary(document);
                document.Internals.AddObject(form);
                document.Internals.Catalog.Elements.SetReference("/AcroForm", form);
            }
            var fields = form.Elements.GetArray("/Fields");
            if (fields == null)
            {
                fields = new PdfArray(document);
                form.Elements["/Fields"] = fields;
            }
            fields.Elements.Add(field.Reference);
            form.Elements.SetBoolean("/NeedAppearances", true);
        }
    }

    public class PdfSignatureField : PdfField
    {
        internal PdfSignatureField(string name, Page page) : base(name, page) { }
        internal PdfSignatureField(PdfAcroField acro, PDFEditor editor) : base(acro, editor) { }

        /// <summary>
        /// This stub never reads DigitalSignature when it writes the field, so the certificate is
        /// never applied and the field is saved unsigned, whereas the real library signs with it.
        /// </summary>
        public PDFDigitalSignature DigitalSignature { get; set; }

        protected override void Describe(PdfDictionary field) => field.Elements.SetName("/FT", "/Sig");
    }

    public class PdfCheckBox : PdfField
    {
        private bool isChecked;

        internal PdfCheckBox(string name, Page page) : base(name, page) { }
        internal PdfCheckBox(PdfAcroField acro, PDFEditor editor) : base(acro, editor) { }

        public bool Checked
        {
            get => Acro is PdfCheckBoxField box ? box.Checked : isChecked;
            set { isChecked = value; if (Acro is PdfCheckBoxField box) box.Checked = value; }
        }

        protected override void Describe(PdfDictionary field)
        {
            field.Elements.SetName("/FT", "/Btn");
            field.Elements.SetName("/V", isChecked ? "/Yes" : "/Off");
            field.Elements.SetName("/AS", isChecked ? "/Yes" : "/Off");
        }
    }

    public class PdfForm
    {
        private readonly PDFEditor editor;
        private readonly PdfAcroForm form;

        internal PdfForm(PDFEditor editor, PdfAcroForm form)
        {
            this.editor = editor;
            this.form = form;
        }

        /// <summary>The field of that name (matched ignoring case unless caseSensitive), or null.</summary>
        public PdfField GetField(string name, bool caseSensitive)
        {
            var acro = Find(form.Fields, name, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            if (acro == null) return null;
            if (acro is PdfSharp.Pdf.AcroForms.PdfSignatureField) return new PdfSignatureField(acro, editor);
            if (acro is PdfCheckBoxField) return new PdfCheckBox(acro, editor);
            return new PdfField(acro, editor);
        }

        private static PdfAcroField Find(PdfAcroField.PdfAcroFieldCollection fields, string name, StringComparison comparison)
        {
            if (fields == null) return null;
            for (int i = 0; i < fields.Elements.Count; i++)
            {
                var f = fields[i];
                if (string.Equals(f.Name, name, comparison)) return f;
                if (f.HasKids && !(f is PdfCheckBoxField))
                {
                    var found = Find(f.Fields, name, comparison);
                    if (found != null) return found;
                }
            }
            return null;
        }
    }
}
