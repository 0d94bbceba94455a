// Stands in for dbAutoTrack.PDFWriter's text filter (not served): walks a page's content stream (read by
// PDFsharp), reports each piece of text shown with its baseline in page coordinates (top-left origin, as
// PDFGraphics draws), and lets a replacer blank or change it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using dbAutoTrack.PDFWriter.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;

namespace dbAutoTrack.PDFWriter.Text
{
    /// <summary>Decides what a piece of text becomes: with doReplace set, the returned text takes its place on the page.</summary>
    public delegate string PdfTextReplacer(PageTextInfo textInfo, out bool doReplace, out PDFFont font, out float fontSize, out bool isMultiline);
}

namespace dbAutoTrack.PDFWriter
{
    public class PageTextInfo
    {
        public string Text { get; set; }
        public PointF BaselineStart { get; set; }
        public PointF BaselineEnd { get; set; }
        public float TextWidth { get; set; }
        public float FontSize { get; set; }
    }

    public class Vector
    {
        private readonly float x, y, z;

        public Vector(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public Vector Subtract(Vector v) => new Vector(x - v.x, y - v.y, z - v.z);
        public Vector Cross(Vector v) => new Vector(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        public float Dot(Vector v) => x * v.x + y * v.y + z * v.z;
        public float LengthSquared => x * x + y * y + z * z;
        public float Length => (float)Math.Sqrt(LengthSquared);
    }

    public class PdfTextFilter
    {
        private readonly Page page;
        private readonly Action<PageTextInfo> listener;
        private readonly PdfTextReplacer replacer;
        private volatile bool cancelled;

        public PdfTextFilter(Page page, Action<PageTextInfo> listener)
        {
            this.page = page;
            this.listener = listener;
        }

        public PdfTextFilter(Page page, PdfTextReplacer replacer)
        {
            this.page = page;
            this.replacer = replacer;
        }

        /// <summary>Stops a Process that is running; what was found so far stays reported.</summary>
        public void Cancel() => cancelled = true;

        private class FontInfo
        {
            public bool TwoByte;
            public Dictionary<int, string> ToUnicode;
            public Dictionary<int, float> Widths = new Dictionary<int, float>();
            public float DefaultWidth = 500;
        }

        private class State
        {
            public double[] Ctm = { 1, 0, 0, 1, 0, 0 };
            public FontInfo Font;
            public double FontSize = 10, Leading, CharSpacing, WordSpacing, Scale = 1;
        }

        public void Process()
        {
            var source = page.Source;
            if (source == null) return;
            var content = ContentReader.ReadContent(source);
            var fonts = new Dictionary<string, FontInfo>();
            var resources = source.Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/Font");
            var stack = new Stack<State>();
            var gs = new State();
            double[] tm = { 1, 0, 0, 1, 0, 0 }, tlm = { 1, 0, 0, 1, 0, 0 };
            bool changed = false;

            foreach (var op in Operators(content))
            {
                if (cancelled) break;
                var a = op.Operands;
                switch (op.OpCode.Name)
                {
                    case "q": stack.Push(new State { Ctm = (double[])gs.Ctm.Clone(), Font = gs.Font, FontSize = gs.FontSize, Leading = gs.Leading, CharSpacing = gs.CharSpacing, WordSpacing = gs.WordSpacing, Scale = gs.Scale }); break;
                    case "Q": if (stack.Count > 0) gs = stack.Pop(); break;
                    case "cm": gs.Ctm = Multiply(Numbers(a), gs.Ctm); break;
                    case "BT": tm = new double[] { 1, 0, 0, 1, 0, 0 }; tlm = (double[])tm.Clone(); break;
                    case "Tf":
                        var name = (a[0] as CName)?.Name;
                        if (name != null && !fonts.ContainsKey(name)) fonts[name] = ReadFont(resources?.Elements.GetDictionary(name));
                        gs.Font = name != null ? fonts[name] : null;
                        gs.FontSize = Number(a[1]);
                        break;
                    case "TL": gs.Leading = Number(a[0]); break;
                    case "Tc": gs.CharSpacing = Number(a[0]); break;
                    case "Tw": gs.WordSpacing = Number(a[0]); break;
                    case "Tz": gs.Scale = Number(a[0]) / 100; break;
                    case "Tm": tm = Numbers(a); tlm = (double[])tm.Clone(); break;
                    case "Td": tlm = Multiply(new[] { 1, 0, 0, 1, Number(a[0]), Number(a[1]) }, tlm); tm = (double[])tlm.Clone(); break;
                    case "TD": gs.Leading = -Number(a[1]); goto case "Td";
                    case "T*": tlm = Multiply(new[] { 1, 0, 0, 1, 0, -gs.Leading }, tlm); tm = (double[])tlm.Clone(); break;
                    case "'":
                    case "\"":
                    case "Tj":
                    case "TJ":
                        if (op.OpCode.Name != "Tj" && op.OpCode.Name != "TJ")
                        {
                            tlm = Multiply(new[] { 1, 0, 0, 1, 0, -gs.Leading }, tlm);
                            tm = (double[])tlm.Clone();
                        }
                        changed |= Show(op, gs, ref tm);
                        break;
                }
            }
            if (changed)
                source.Contents.ReplaceContent(content);
        }

        private static IEnumerable<COperator> Operators(CSequence seq)
        {
            foreach (var o in seq)
            {
                if (o is COperator op) yield return op;
                else if (o is CSequence inner)
                    foreach (var i in Operators(inner)) yield return i;
            }
        }

        /// <summary>Reports the text an operator shows; returns true when the replacer changed it.</summary>
        private bool Show(COperator op, State gs, ref double[] tm)
        {
            var font = gs.Font ?? new FontInfo();
            var strings = op.Operands.OfType<CString>().ToList();
            var array = op.Operands.OfType<CArray>().FirstOrDefault();
            var text = new StringBuilder();
            double advance = 0;
            IEnumerable<CObject> items = array != null ? array.Cast<CObject>() : strings;
            foreach (var item in items)
            {
                if (item is CString s)
                {
                    foreach (var code in Codes(s.Value, font.TwoByte))
                    {
                        string ch = font.ToUnicode != null && font.ToUnicode.TryGetValue(code, out var u) ? u : ((char)code).ToString();
                        text.Append(ch);
                        float w = font.Widths.TryGetValue(code, out var cw) ? cw : font.DefaultWidth;
                        advance += (w / 1000 * gs.FontSize + gs.CharSpacing + (ch == " " ? gs.WordSpacing : 0)) * gs.Scale;
                    }
                }
                else
                    advance -= Number(item) / 1000 * gs.FontSize * gs.Scale;
            }
            var start = Transform(0, 0, tm, gs.Ctm);
            var end = Transform(advance, 0, tm, gs.Ctm);
            tm = Multiply(new[] { 1, 0, 0, 1, advance, 0 }, tm);
            float height = page.Height;
            var info = new PageTextInfo
            {
                Text = text.ToString(),
                BaselineStart = new PointF((float)start.Item1, height - (float)start.Item2),
                BaselineEnd = new PointF((float)end.Item1, height - (float)end.Item2),
                FontSize = (float)gs.FontSize,
            };
            info.TextWidth = (float)Math.Sqrt(Math.Pow(info.BaselineEnd.X - info.BaselineStart.X, 2) + Math.Pow(info.BaselineEnd.Y - info.BaselineStart.Y, 2));
            if (listener != null)
            {
                listener(info);
                return false;
            }
            var replacement = replacer(info, out bool doReplace, out _, out _, out _);
            if (!doReplace) return false;
            // The replacement is shown in place of every string of the operator.
            var encoded = Encode(replacement ?? "", font);
            var operands = op.Operands;
            for (int i = 0; i < operands.Count; i++)
            {
                if (operands[i] is CString)
                    operands[i] = new CString { Value = encoded };
                else if (operands[i] is CArray)
                {
                    var arr = new CArray();
                    arr.Add(new CString { Value = encoded });
                    operands[i] = arr;
                }
            }
            return true;
        }

        private static string Encode(string text, FontInfo font)
        {
            var sb = new StringBuilder();
            foreach (var c in text)
            {
                int code = font.ToUnicode?.FirstOrDefault(p => p.Value == c.ToString()).Key ?? c;
                if (font.TwoByte) sb.Append((char)(code >> 8));
                sb.Append((char)(code & 0xFF));
            }
            return sb.ToString();
        }

        private static IEnumerable<int> Codes(string raw, bool twoByte)
        {
            if (!twoByte)
            {
                foreach (var c in raw) yield return c & 0xFF;
                yield break;
            }
            for (int i = 0; i + 1 < raw.Length; i += 2)
                yield return ((raw[i] & 0xFF) << 8) | (raw[i + 1] & 0xFF);
        }

        private static FontInfo ReadFont(PdfDictionary font)
        {
            var info = new FontInfo();
            if (font == null) return info;
            info.TwoByte = font.Elements.GetName("/Subtype") == "/Type0";
            var widths = font.Elements.GetArray("/Widths");
            if (widths != null)
            {
                int first = font.Elements.GetInteger("/FirstChar");
                for (int i = 0; i < widths.Elements.Count; i++)
                    info.Widths[first + i] = (float)widths.Elements.GetReal(i);
            }
            var descendant = font.Elements.GetArray("/DescendantFonts")?.Elements.GetDictionary(0);
            if (descendant != null)
            {
                info.DefaultWidth = descendant.Elements.ContainsKey("/DW") ? descendant.Elements.GetInteger("/DW") : 1000;
                var w = descendant.Elements.GetArray("/W");
                for (int i = 0; w != null && i < w.Elements.Count;)
                {
                    int c = w.Elements.GetInteger(i);
                    var list = (w.Elements[i + 1] is PdfReference r ? r.Value : w.Elements[i + 1]) as PdfArray;
                    if (list != null)
                    {
                        for (int k = 0; k < list.Elements.Count; k++) info.Widths[c + k] = (float)list.Elements.GetReal(k);
                        i += 2;
                    }
                    else
                    {
                        int c2 = w.Elements.GetInteger(i + 1);
                        float wv = (float)w.Elements.GetReal(i + 2);
                        for (int k = c; k <= c2; k++) info.Widths[k] = wv;
                        i += 3;
                    }
                }
            }
            var toUnicode = font.Elements.GetDictionary("/ToUnicode");
            if (toUnicode?.Stream != null)
                info.ToUnicode = ReadCMap(Encoding.ASCII.GetString(toUnicode.Stream.UnfilteredValue));
            return info;
        }

        /// <summary>The bfchar and bfrange entries of a ToUnicode CMap.</summary>
        private static Dictionary<int, string> ReadCMap(string cmap)
        {
            var map = new Dictionary<int, string>();
            foreach (Match block in Regex.Matches(cmap, @"beginbfchar(.*?)endbfchar", RegexOptions.Singleline))
                foreach (Match m in Regex.Matches(block.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>"))
                    map[Convert.ToInt32(m.Groups[1].Value, 16)] = Utf16(m.Groups[2].Value);
            foreach (Match block in Regex.Matches(cmap, @"beginbfrange(.*?)endbfrange", RegexOptions.Singleline))
                foreach (Match m in Regex.Matches(block.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>\s*(<([0-9A-Fa-f]+)>|\[([^\]]*)\])"))
                {
                    int lo = Convert.ToInt32(m.Groups[1].Value, 16), hi = Convert.ToInt32(m.Groups[2].Value, 16);
                    if (m.Groups[4].Success)
                    {
                        int u = Convert.ToInt32(m.Groups[4].Value, 16);
                        for (int c = lo; c <= hi; c++) map[c] = char.ConvertFromUtf32(u + c - lo);
                    }
                    else
                    {
                        var items = Regex.Matches(m.Groups[5].Value, @"<([0-9A-Fa-f]+)>");
                        for (int c = lo; c <= hi && c - lo < items.Count; c++) map[c] = Utf16(items[c - lo].Groups[1].Value);
                    }
                }
            return map;
        }

        private static string Utf16(string hex)
        {
            var sb = new StringBuilder();
            for (int i = 0; i + 4 <= hex.Length; i += 4)
                sb.Append((char)Convert.ToInt32(hex.Substring(i, 4), 16));
            return sb.Length > 0 ? sb.ToString() : ((char)Convert.ToInt32(hex, 16)).ToString();
        }

        private static double Number(CObject o) => o is CInteger i ? i.Value : o is CReal r ? r.Value : 0;
        private static double[] Numbers(CSequence a) => a.Take(6).Select(Number).ToArray();

        private static double[] Multiply(double[] m, double[] n) => new[]
        {
            m[0] * n[0] + m[1] * n[2], m[0] * n[1] + m[1] * n[3],
            m[2] * n[0] + m[3] * n[2], m[2] * n[1] + m[3] * n[3],
            m[4] * n[0] + m[5] * n[2] + n[4], m[4] * n[1] + m[5] * n[3] + n[5],
        };

        private static Tuple<double, double> Transform(double x, double y, double[] tm, double[] ctm)
        {
            var m = Multiply(tm, ctm);
            return Tuple.Create(x * m[0] + y * m[2] + m[4], x * m[1] + y * m[3] + m[5]);
        }
    }
}
