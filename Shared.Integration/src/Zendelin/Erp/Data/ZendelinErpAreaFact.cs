using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    /// <summary>
    /// AREASFACT
    /// </summary>
    public class ZendelinErpAreaFact
    {
        /// <summary>
        /// IDAREA
        /// </summary>
        public int IdArea { get; set; }
        /// <summary>
        /// AREA
        /// </summary>
        public string Area { get; set; }
        /// <summary>
        /// CODAPLIC
        /// </summary>
        public string CodAplic { get; set; }
        /// <summary>
        /// CODPERPAG
        /// </summary>
        public string CodPerPag { get; set; }
        /// <summary>
        /// PERPAG
        /// </summary>
        public string PerPag { get; set; }

        /// <summary>
        /// Plain record for one billing area row, filled field by field from the AREAFACT response.
        /// </summary>
        public ZendelinErpAreaFact()
        { }
    }
}
