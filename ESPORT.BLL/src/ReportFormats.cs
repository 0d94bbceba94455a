/*
 * Enumerates report output formats as int values, with none as zero and each later member counting
 * up by one.
 */
namespace ESPORT.BLL
{
    public enum ReportFormats : int
    {
        none = 0,
        /// <summary>
        /// PDF takes value 1, so a default or unset value reads as none.
        /// </summary>
        PDF,
        OnlyCreatePDF,
        DOC,
        XLS
    }
}
