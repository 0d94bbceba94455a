using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    /// <summary>
    /// BDADOS
    /// </summary>
    public class ZendelinErpTipoDoc
    {
        /// <summary>
        /// IDTPDOCUM
        /// </summary>
        public int IdTpDocum { get; set; }
        /// <summary>
        /// TPDOCUM 
        /// </summary>
        public string TpDocum { get; set; }
        /// <summary>
        /// TPDOC
        /// </summary>
        public int TpDoc { get; set; }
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
        /// CODSERVIÇO
        /// </summary>
        public string CodServico { get; set; }
        /// <summary>
        /// SERVIÇO
        /// </summary>
        public string Servico { get; set; }

        /// <summary>
        /// Document type row, joined with its area and service.
        /// </summary>
        public ZendelinErpTipoDoc()
        { }
    }
}
