// Stands in for dbAutoTrack.PDFWriter.Graphics.PDFGraphics (not served): what is drawn on a page is laid out
// at once and kept as PDFsharp drawing steps, run when the document is generated (the page size may still change).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using dbAutoTrack.PDFWriter.Form;
using PdfSharp.Drawing;

namespace dbAutoTrack.PDFWriter.Graphics
{
    public class PDFGraphics
    {
        internal readonly List<Action<XGraphics>> Steps = new List<Action<XGraphics>>();
        internal readonly Page Page;

        internal PDFGraphics(Page page) { Page = page; }

        private static XPen Pen(float width, LineStyle style, RGBColor color)
        {
            if (color == null || color.IsTransparent || style == LineStyle.None) return null;
            var pen = new XPen(color.ToXColor(), width <= 0 ? 0.5 : width);
            if (style == LineStyle.Dash) pen.DashStyle = XDashStyle.Dash;
            else if (style == LineStyle.Dot) pen.DashStyle = XDashStyle.Dot;
            else if (style == LineStyle.DashDot) pen.DashStyle = XDashStyle.DashDot;
            return pen;
        }

        public void DrawLine(float x1, float y1, float x2, float y2) => DrawLine(x1, y1, x2, y2, 1f);

        public void DrawLine(float x1, float y1, float x2, float y2, float width) => DrawLine(x1, y1, x2, y2, width, LineStyle.Solid, PDFColor.Black);

        public void DrawLine(float x1, float y1, float x2, float y2, float width, LineStyle style, RGBColor color)
        {
            var pen = Pen(width, style, color);
            if (pen != null) Steps.Add(g => g.DrawLine(pen, x1, y1, x2, y2));
        }

        public void DrawRectangle(float x, float y, float width, float height, float lineWidth, LineStyle style, RGBColor color)
        {
            var pen = Pen(lineWidth, style, color);
            if (pen != null) Steps.Add(g => g.DrawRectangle(pen, x, y, width, height));
        }

        public void FillRectangle(float x, float y, float width, float height, RGBColor color)
        {
            if (color == null || color.IsTransparent) return;
            var brush = new XSolidBrush(color.ToXColor());
            Steps.Add(g => g.DrawRectangle(brush, x, y, width, height));
        }

        /// <summary>Text with its top-left corner at (x, y), in the font at the given size.</summary>
        public void DrawString(float x, float y, string text, RGBColor color, PDFFont font, float size)
        {
            var xf = font.ToXFont(size);
            var brush = new XSolidBrush((color ?? PDFColor.Black).ToXColor());
            Steps.Add(g => g.DrawString(text ?? "", xf, brush, x, y + (float)xf.GetHeight() * 0.78f));
        }

        public void DrawImage(Image image, float x, float y, float width, float height) =>
            DrawImage(image, x, y, width, height, PictureAlignment.Center, SizeMode.Normalize);

        /// <summary>Draws the image in the box (x, y, width, height), fitted as sizeMode says and placed as alignment says.</summary>
        public void DrawImage(Image image, float x, float y, float width, float height, PictureAlignment alignment, SizeMode sizeMode)
        {
            if (image == null) return;
            var ximage = ToXImage(image);
            double w = width, h = height;
            double iw = image.Width * 72.0 / (image.HorizontalResolution > 0 ? image.HorizontalResolution : 96);
            double ih = image.Height * 72.0 / (image.VerticalResolution > 0 ? image.VerticalResolution : 96);
            if (sizeMode == SizeMode.Clip)
            {
                w = Math.Min(iw, width); h = Math.Min(ih, height);
            }
            else if (sizeMode != SizeMode.Stretch && image.Width > 0 && image.Height > 0)
            {
                double scale = Math.Min(width / (double)image.Width, height / (double)image.Height);
                w = image.Width * scale; h = image.Height * scale;
            }
            double dx = x, dy = y;
            if (alignment == PictureAlignment.Center || alignment == PictureAlignment.Centre || alignment == PictureAlignment.Centered || alignment == PictureAlignment.CenterCenter)
            {
                dx = x + (width - w) / 2; dy = y + (height - h) / 2;
            }
            else if (alignment == PictureAlignment.Right)
                dx = x + width - w;
            if (sizeMode == SizeMode.Clip)
            {
                double sw = iw, sh = ih;
                Steps.Add(g =>
                {
                    g.Save();
                    g.IntersectClip(new XRect(dx, dy, w, h));
                    g.DrawImage(ximage, dx, dy, sw, sh);
                    g.Restore();
                });
            }
            else
                Steps.Add(g => g.DrawImage(ximage, dx, dy, w, h));
        }

        internal static XImage ToXImage(Image image)
        {
            return XImage.FromStream(ImageProcessor.ImageEncoder.Encode(image, Imaging.ImageCodecInfo.Png));
        }

        /// <summary>
        /// Draws the table with its top-left corner at (x, y), as many rows as fit in the given height (at
        /// least one), framed by its border. Returns the rows that did not fit as a table of their own, or
        /// null when all were drawn.
        /// </summary>
        public Table DrawTable(float x, float y, Table table) => DrawTable(x, y, float.MaxValue, table);

        public Table DrawTable(float x, float y, float height, Table table)
        {
            float top = y;
            float pad = table.CellPadding;
            var rows = table.Rows.ToList();
            int drawn = 0;
            while (drawn < rows.Count && (drawn == 0 || top - y + table.RowHeight(rows[drawn]) <= height + 0.01f))
            {
                var row = rows[drawn++];
                float rh = table.RowHeight(row);
                FillRectangle(x, top, table.Width, rh, table.BackColor);
                FillRectangle(x, top, table.Width, rh, row.BackColor);
                foreach (var (cell, left, width) in table.Layout(row).ToList())
                {
                    FillRectangle(x + left, top, width, rh, cell.BackColor);
                    var content = cell.ContentAlign ?? row.ContentAlign ?? table.ContentAlign ?? ContentAlignment.MiddleLeft;
                    var cellBorder = cell.Border ?? row.Border;
                    if (cellBorder != null && cellBorder.LineWidth > 0)
                        DrawRectangle(x + left, top, width, rh, cellBorder.LineWidth, cellBorder.LineStyle, cellBorder.LineColor);
                    if (cell.Image != null)
                    {
                        float ih = cell.ImageHeight > 0 ? Math.Min(cell.ImageHeight, rh) : rh;
                        DrawImage(cell.Image, x + left + pad, top + (rh - ih) / 2, width - 2 * pad, ih, cell.PictureAlign, cell.SizeMode);
                        continue;
                    }
                    if (string.IsNullOrEmpty(cell.Text)) continue;
                    var font = table.CellFont(cell);
                    var lines = table.Lines(cell.Text, font, width - 2 * pad, cell.Wrap);
                    float lh = (float)font.GetHeight();
                    float block = lines.Count * lh;
                    float ty;
                    if (content == ContentAlignment.TopLeft || content == ContentAlignment.TopCenter || content == ContentAlignment.TopRight)
                        ty = top + pad;
                    else if (content == ContentAlignment.BottomLeft || content == ContentAlignment.BottomCenter || content == ContentAlignment.BottomRight)
                        ty = top + rh - pad - block;
                    else
                        ty = top + (rh - block) / 2;
                    var align = cell.textAlign ?? Horizontal(content);
                    var brush = new XSolidBrush((cell.TextColor ?? row.ForeColor ?? PDFColor.Black).ToXColor());
                    for (int i = 0; i < lines.Count; i++)
                    {
                        string text = lines[i];
                        double tw = Table.Measure.MeasureString(text, font).Width;
                        double tx = align == TextAlignment.Right || align == TextAlignment.MiddleRight ? x + left + width - pad - tw
                            : align == TextAlignment.Center || align == TextAlignment.MiddleCenter ? x + left + (width - tw) / 2
                            : x + left + pad;
                        double baseline = ty + i * lh + lh * 0.78;
                        Steps.Add(g => g.DrawString(text, font, brush, tx, baseline));
                        if (cell.TextUnderline)
                        {
                            var pen = new XPen(((XSolidBrush)brush).Color, 0.5);
                            Steps.Add(g => g.DrawLine(pen, tx, baseline + 1.5, tx + tw, baseline + 1.5));
                        }
                    }
                }
                top += rh;
            }
            var border = table.Border;
            if (border != null && border.LineWidth > 0)
                DrawRectangle(x, y, table.Width, top - y, border.LineWidth, border.LineStyle, border.LineColor);
            if (drawn >= rows.Count)
                return null;
            var rest = new Table
            {
                CellPadding = table.CellPadding, Border = table.Border, Font = table.Font, FontSize = table.FontSize,
                BackColor = table.BackColor, PageRowIndex = table.PageRowIndex + drawn,
            };
            rest.Columns.AddRange(table.Columns);
            rest.Rows.AddRange(rows.Skip(drawn));
            return rest;
        }

        private static TextAlignment Horizontal(ContentAlignment content)
        {
            switch (content)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    return TextAlignment.Center;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return TextAlignment.Right;
                default:
                    return TextAlignment.Left;
            }
        }

        /// <summary>Adds a signature field over the rectangle; it is written into the form when the PDF is saved.</summary>
        public PdfSignatureField AddDigitalSignature(string name, RectangleF bounds, PDFFont font, float fontSize)
        {
            var field = new PdfSignatureField(name, Page) { Bounds = bounds };
            Page.NewFields.Add(field);
            return field;
        }

        /// <summary>Adds a check box over the rectangle; it is written into the form when the PDF is saved.</summary>
        public PdfCheckBox AddPdfCheckBox(string name, RectangleF bounds)
        {
            var field = new PdfCheckBox(name, Page) { Bounds = bounds };
            Page.NewFields.Add(field);
            return field;
        }
    }
}
