// Stand-in for TXTextControl.DocumentServer.MailMerge: loads a template (DOCX, or Unicode text with
// merge fields written «name»), fills its merge fields from an object or the rows of a table (and their
// related rows) and saves the result through the text control it is given. A DOCX template's signature
// fields (frames named by the field) reach the PDF as unsigned signature fields of that name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace TXTextControl.DocumentServer
{
    public enum FileFormat
    {
        InternalUnicodeFormat,
        DocX
    }

    public class MailMerge
    {
        // A merge field inside a template paragraph.
        private const char FieldStart = '\u0001', FieldEnd = '\u0002';
        private List<string> _template = new List<string>();

        public ServerTextControl TextComponent { get; set; }

        public void LoadTemplateFromMemory(byte[] template, FileFormat format)
        {
            _template = format == FileFormat.DocX ? ReadDocx(template) : ReadText(template);
        }

        /// <summary>Fills the fields from the public properties of the object with the fields' names.</summary>
        public void MergeObject(object mergeObject)
        {
            var properties = mergeObject.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
            TextComponent.Paragraphs = Fill(name => properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))?.GetValue(mergeObject, null));
        }

        /// <summary>One copy of the template per row, each on its own page, fields filled from the columns;
        /// a field "Child.name" reads the column of the row's first related row in table Child.</summary>
        public void Merge(DataTable mergeData)
        {
            var result = new List<string>();
            foreach (DataRow row in mergeData.Rows)
            {
                if (result.Count > 0) result.Add("\f");
                result.AddRange(Fill(name => Value(row, name)));
            }
            TextComponent.Paragraphs = result;
        }

        private static object Value(DataRow row, string name)
        {
            int dot = name.IndexOf('.');
            if (dot < 0)
                return row.Table.Columns.Contains(name) ? row[name] : null;
            var relation = row.Table.ChildRelations.Cast<DataRelation>().FirstOrDefault(r => string.Equals(r.ChildTable.TableName, name.Substring(0, dot), StringComparison.OrdinalIgnoreCase));
            var child = relation == null ? null : row.GetChildRows(relation).FirstOrDefault();
            return child == null ? null : Value(child, name.Substring(dot + 1));
        }

        public void SaveDocumentToMemory(out byte[] data, BinaryStreamType binaryStreamType, SaveSettings saveSettings)
        {
            data = TextComponent.SavePdf();
        }

        public void SaveDocument(string fileName, StreamType streamType, SaveSettings saveSettings)
        {
            File.WriteAllBytes(fileName, TextComponent.SavePdf());
        }

        private List<string> Fill(Func<string, object> value)
        {
            var field = new Regex(FieldStart + "(.*?)" + FieldEnd);
            return _template.Select(p => field.Replace(p, m =>
            {
                var v = value(m.Groups[1].Value);
                return v is DBNull ? "" : Convert.ToString(v) ?? "";
            })).ToList();
        }

        private static List<string> ReadText(byte[] template)
        {
            var text = Encoding.Unicode.GetString(template).TrimStart('\uFEFF').Replace("\r\n", "\n");
            return text.Split('\n').Select(l => Regex.Replace(l, "«(.*?)»", m => FieldStart + m.Groups[1].Value.Trim() + FieldEnd)).ToList();
        }

        // Paragraph texts of word/document.xml, simple and complex MERGEFIELDs turned into fields; after a
        // paragraph, the signature fields it holds (named frames without a picture) as their own entries.
        private static List<string> ReadDocx(byte[] template)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            XNamespace wp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            XDocument xml;
            using (var zip = new ZipArchive(new MemoryStream(template)))
            using (var stream = zip.GetEntry("word/document.xml").Open())
                xml = XDocument.Load(stream);

            var result = new List<string>();
            foreach (var p in xml.Descendants(w + "p"))
            {
                var sb = new StringBuilder();
                var signatureFields = new List<string>();
                string instr = null;
                foreach (var e in p.Descendants())
                {
                    if (e.Name == w + "fldSimple")
                        sb.Append(Field((string)e.Attribute(w + "instr")));
                    else if (e.Name == w + "fldChar")
                    {
                        var type = (string)e.Attribute(w + "fldCharType");
                        if (type == "begin") instr = "";
                        else if (type == "end" && instr != null) { sb.Append(Field(instr)); instr = null; }
                    }
                    else if (e.Name == w + "instrText" && instr != null)
                        instr += e.Value;
                    else if (e.Name == wp + "docPr" && !string.IsNullOrEmpty((string)e.Attribute("name")) && !e.Parent.Descendants(a + "blip").Any())
                    {
                        // The frame's size is in EMU (12700 a point).
                        var extent = e.Parent.Element(wp + "extent");
                        signatureFields.Add(string.Format(CultureInfo.InvariantCulture, "{0}{1}\t{2}\t{3}", ServerTextControl.SignatureField, (string)e.Attribute("name"),
                            ((double?)extent?.Attribute("cx") ?? 0) / 12700, ((double?)extent?.Attribute("cy") ?? 0) / 12700));
                    }
                    else if (instr == null && !e.Ancestors(w + "fldSimple").Any())
                    {
                        if (e.Name == w + "t") sb.Append(e.Value);
                        else if (e.Name == w + "tab") sb.Append('\t');
                        else if (e.Name == w + "br") sb.Append('\n');
                    }
                }
                result.Add(sb.ToString());
                result.AddRange(signatureFields);
            }
            return result;
        }

        private static string Field(string instr)
        {
            var m = Regex.Match(instr ?? "", @"^\s*MERGEFIELD\s+""?([^\s""\\]+)", RegexOptions.IgnoreCase);
            return m.Success ? FieldStart + m.Groups[1].Value + FieldEnd : "";
        }
    }
}
