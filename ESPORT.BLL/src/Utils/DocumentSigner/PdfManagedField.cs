/*
 * Carries what DbAutoTrackHelper needs to place one form field: its kind, identity, checked state
 * and page rectangle.
 */
namespace ESPORT.BLL.Utils.DocumentSigner
{
    using System.Drawing;

    public class PdfManagedField
    {
        public PdfManagedFieldType FieldType { get; set; }
        public string Name { get; set; }
        public string ToolTip { get; set; }
        public bool IsCheckBox { get; set; }
        public bool IsChecked { get; set; }

        public RectangleF Location { get; set; }
    }
}
