namespace ESPORT.BLL.Utils.DocumentSigner
{
    /// <summary>
    /// Checkbox sizes in points. Nothing shown reads these values.
    /// </summary>
    public static class PdfReplaceSettings
    {
        /// <summary>
        /// PARQ Checkbox size in pt
        /// </summary>
        public static int ParqCheckboxSize { get; set; }
        /// <summary>
        /// RGPD Checkbox size in pt
        /// </summary>
        public static int RgpdCheckboxSize { get; set; }
        /// <summary>
        /// All other generic Checkbox's size in pt
        /// </summary>
        public static int GenericCheckboxSize { get; set; }
    }
}
