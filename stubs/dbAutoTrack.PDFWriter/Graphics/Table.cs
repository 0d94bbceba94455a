// Stands in for dbAutoTrack.PDFWriter.Graphics.Table, Row, Cell and TableStyle (not served): tables laid out
// here and drawn by PDFGraphics through PDFsharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PdfSharp.Drawing;

namespace dbAutoTrack.PDFWriter.Graphics
{
    public class TableStyle
    {
        public PDFFont Font { get; set; }
        public float FontSize { get; set; }
        public Border Border { get; set; }

        public TableStyle() { }

        public TableStyle(PDFFont font, float fontSize, Border border)
        {
            Font = font;
            FontSize = fontSize;
            Border = border;
        }

        public TableStyle(PDFFont font, float fontSize, RGBColor borderColor) : this(font, fontSize, new Border(0, borderColor)) { }

        public TableStyle(PDFFont font, float fontSize, RGBColor borderColor, TextAlignment textAlign) : this(font, fontSize, borderColor)
        {
            TextAlign = textAlign;
        }

        /// <summary>Text colour, content alignment, wrapping and background for a header style.</summary>
        public TableStyle(PDFFont font, float fontSize, RGBColor textColor, TextAlignment textAlign, ContentAlignment contentAlign, bool wrap,
            RGBColor textBackColor, bool textUnderline, RGBColor backColor, Border border, bool rightToLeft, bool keepTogether)
            : this(font, fontSize, border)
        {
            TextColor = textColor;
            TextAlign = textAlign;
            ContentAlign = contentAlign;
            Wrap = wrap;
            TextUnderline = textUnderline;
            BackColor = backColor;
        }

        /// <summary>Alignment of the cells added with this style, unless the cell sets its own.</summary>
        public TextAlignment? TextAlign { get; set; }
        public ContentAlignment? ContentAlign { get; set; }
        public RGBColor TextColor { get; set; }
        public RGBColor BackColor { get; set; }
        public bool Wrap { get; set; } = true;
        public bool TextUnderline { get; set; }
    }

    public class Column
    {
        public float Width { get; set; }
        public Column(float width) { Width = width; }
    }

    public class ColumnCollection : List<Column>
    {
        public Column Add(float width)
        {
            var c = new Column(width);
            base.Add(c);
            return c;
        }
    }

    public class RowCollection : List<Row>
    {
        public new void Remove(Row row) => base.Remove(row);
    }

    public class CellCollection : List<Cell>
    {
        private readonly Row row;
        internal CellCollection(Row row) { this.row = row; }

        public Cell Add(string text) => Add(text, 1, null);

        public Cell Add(string text, TableStyle style) => Add(text, 1, style);

        public Cell Add(string text, int colSpan, TableStyle style)
        {
            style = style ?? row.Style ?? row.Table.Style;
            var c = new Cell(text) { ColSpan = Math.Max(1, colSpan), Style = style, Row = row, textAlign = style?.TextAlign ?? row.TextAlign };
            if (style?.ContentAlign != null) { c.ContentAlign = style.ContentAlign; c.TextColor = style.TextColor; c.BackColor = style.BackColor; c.Wrap = style.Wrap; c.TextUnderline = style.TextUnderline; }
            base.Add(c);
            return c;
        }

        /// <summary>A cell showing an image of the given height, fitted as sizeMode says.</summary>
        public Cell Add(Image image, float imageHeight, PictureAlignment alignment, SizeMode sizeMode, string link, string alternateText, bool border, int colSpan, TableStyle style)
        {
            var c = Add(alternateText, colSpan, style);
            c.Image = image;
            c.ImageHeight = imageHeight;
            c.PictureAlign = alignment;
            c.SizeMode = sizeMode;
            c.Text = "";
            return c;
        }
    }

    public class Cell
    {
        internal TextAlignment? textAlign;
        internal float fontSize;

        public Cell(string text) { Text = text ?? ""; }

        public string Text { get; set; }
        public int ColSpan { get; set; } = 1;
        public TableStyle Style { get; set; }
        public Row Row { get; internal set; }
        public PDFFont Font { get; set; }
        public float FontSize { get => fontSize; set => fontSize = value; }
        public TextAlignment TextAlign { get => textAlign ?? TextAlignment.Left; set => textAlign = value; }
        public ContentAlignment? ContentAlign { get; set; }
        public RGBColor TextColor { get; set; }
        public RGBColor BackColor { get; set; }
        public Image Image { get; set; }
        public float ImageHeight { get; set; }
        public PictureAlignment PictureAlign { get; set; }
        public SizeMode SizeMode { get; set; }
        /// <summary>False keeps the text on one line.</summary>
        public bool Wrap { get; set; } = true;
        public bool TextUnderline { get; set; }
        /// <summary>Least height of the cell's row.</summary>
        public float Height { get; set; }
        /// <summary>Frame drawn round the cell.</summary>
        public Border Border { get; set; }
    }

    public class Row
    {
        public Row(Table table)
        {
            Table = table;
            Cells = new CellCollection(this);
        }

        /// <summary>A row whose cells take the given style unless added with their own.</summary>
        public Row(Table table, TableStyle style) : this(table)
        {
            Style = style;
        }

        public TableStyle Style { get; }
        /// <summary>Alignment of the cells added to this row, unless their style or the cell sets one.</summary>
        public TextAlignment? TextAlign { get; set; }
        /// <summary>Frame drawn round each cell of the row that has none of its own.</summary>
        public Border Border { get; set; }

        public Table Table { get; }
        public CellCollection Cells { get; }
        public float Height { get; set; }
        public PDFFont Font { get; set; }
        public float FontSize { get; set; }
        public ContentAlignment? ContentAlign { get; set; }
        public RGBColor BackColor { get; set; }
        public RGBColor ForeColor { get; set; }
        /// <summary>Rows are never split across pages, so this holds always.</summary>
        public bool KeepTogether { get; set; } = true;
    }

    public class Table : IDisposable
    {
        public Table() { }

        /// <summary>A table whose cells take the given style unless their row or the cell has one.</summary>
        public Table(TableStyle style)
        {
            Style = style;
            Font = style?.Font;
            FontSize = style?.FontSize ?? 0;
        }

        public TableStyle Style { get; }
        /// <summary>Content alignment of the rows that set none.</summary>
        public ContentAlignment? ContentAlign { get; set; }
        public ColumnCollection Columns { get; } = new ColumnCollection();
        public RowCollection Rows { get; } = new RowCollection();
        public float CellPadding { get; set; }
        public Border Border { get; set; }
        public PDFFont Font { get; set; }
        public float FontSize { get; set; }
        public RGBColor BackColor { get; set; }

        /// <summary>For the rest of a table that DrawTable could not fit: the number (from 1) of its first row in the whole table.</summary>
        public int PageRowIndex { get; internal set; } = 1;

        public float Width => Columns.Sum(c => c.Width);

        /// <summary>Sum of the rows' heights; a row grows past its Height when its text wraps to several lines.</summary>
        public float Height => Rows.Sum(r => RowHeight(r));

        /// <summary>Heights follow the rows as they are; nothing is cached.</summary>
        public float MeasureHeight() => Height;

        public void Dispose() { }

        private static readonly PDFFont DefaultFont = new PDFFont("Arial", 8);

        internal XFont CellFont(Cell cell)
        {
            var f = cell.Font ?? cell.Row.Font ?? cell.Style?.Font ?? Font ?? DefaultFont;
            float size = cell.FontSize > 0 ? cell.FontSize
                : cell.Font != null ? cell.Font.Size
                : cell.Row.FontSize > 0 ? cell.Row.FontSize
                : cell.Row.Font != null ? cell.Row.Font.Size
                : cell.Style != null && cell.Style.FontSize > 0 ? cell.Style.FontSize
                : FontSize > 0 ? FontSize : f.Size;
            return f.ToXFont(size);
        }

        /// <summary>Cells with the left edge and width each spans, in column order.</summary>
        internal IEnumerable<(Cell cell, float left, float width)> Layout(Row row)
        {
            int col = 0;
            float left = 0;
            foreach (var cell in row.Cells)
            {
                if (col >= Columns.Count) yield break;
                float w = 0;
                for (int i = 0; i < cell.ColSpan && col < Columns.Count; i++, col++)
                    w += Columns[col].Width;
                yield return (cell, left, w);
                left += w;
            }
        }

        internal List<string> Lines(string text, XFont font, float width, bool wrap = true)
        {
            var result = new List<string>();
            foreach (var para in (text ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                if (!wrap)
                {
                    result.Add(para);
                    continue;
                }
                var words = para.Split(' ');
                string line = "";
                foreach (var word in words)
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Measure.MeasureString(candidate, font).Width > width)
                    {
                        result.Add(line);
                        line = word;
                    }
                    else
                        line = candidate;
                }
                result.Add(line);
            }
            return result;
        }

        internal float RowHeight(Row row)
        {
            float h = Math.Max(row.Height, row.Cells.Select(c => c.Height).DefaultIfEmpty(0).Max());
            foreach (var (cell, _, width) in Layout(row))
            {
                if (string.IsNullOrEmpty(cell.Text) || !cell.Wrap && !cell.Text.Contains("\n")) continue;
                var font = CellFont(cell);
                int n = Lines(cell.Text, font, width - 2 * CellPadding, cell.Wrap).Count;
                if (n > 1)
                    h = Math.Max(h, (float)(n * font.GetHeight()) + 2 * CellPadding);
            }
            return h;
        }

        private static XGraphics measure;
        internal static XGraphics Measure
        {
            get
            {
                SystemFontResolver.Register();
                return measure ?? (measure = XGraphics.CreateMeasureContext(new XSize(4000, 4000), XGraphicsUnit.Point, XPageDirection.Downwards));
            }
        }
    }
}
