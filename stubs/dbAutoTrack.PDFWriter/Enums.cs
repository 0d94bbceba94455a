// Stands in for dbAutoTrack.PDFWriter (not served): the enumerations its callers name.
namespace dbAutoTrack.PDFWriter
{
    public enum LineStyle { Solid, Continuous, Custom, Dash, Dot, DashDot, None }

    /// <summary>Horizontal placement of a cell's text (the Middle/Top names place it the same way as their horizontal part).</summary>
    public enum TextAlignment { Left, Center, Right, Justify, TopLeft, MiddleLeft, MiddleCenter, MiddleRight }

    public enum PictureAlignment { Default, TopLeft, Left, Center, Centre, Centered, CenterCenter, Right }

    /// <summary>How an image fills its box: Normalize/Normalized/Fit/Zoom keep the aspect ratio, Stretch fills, Clip keeps the natural size.</summary>
    public enum SizeMode { Normalize, Normalized, Fit, Zoom, Stretch, Clip }

    public enum PageSize { A4, A5, PageA4, PageA5, Letter }

    public enum PageOrientation { Portrait, Landscape }

    public enum PDFVersion { Version13, Version14, V1_4, V1_5, Version15, v16, Version16, V1_6, V1_7 }
}
