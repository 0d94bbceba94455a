using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    /// <summary>
    /// Product row. VUnitProduto is non-nullable, so a missing price reads as 0.
    /// </summary>
    public class ZendelinErpProduto
    {
        /// <summary>
        /// ID (PRODUT)
        /// </summary>
        public int IdProduto { get; set; }
        /// <summary>
        /// Cod (PRODUT)
        /// </summary>
        public string CodProduto { get; set; }
        /// <summary>
        /// Nome
        /// </summary>
        public string Produto { get; set; }
        /// <summary>
        /// PR.V.UNIT
        /// </summary>
        public decimal VUnitProduto { get; set; }
        /// <summary>
        /// Id do Artigo do produto
        /// </summary>
        public int IdArtProduto { get; set; }
        /// <summary>
        /// Cod do Artigo do Produto
        /// </summary>
        public string CodArtProduto { get; set; }
        /// <summary>
        /// Codigo da area da aplicação
        /// </summary>
        public string CodAplic { get; set; }
        /// <summary>
        /// Tp.Ges (Tipo gestão)
        /// </summary>
        public string TpGesProduto { get; set; }
        /// <summary>
        /// CGPRODUT (Codigo de gestão)
        /// </summary>
        public string CodGesProduto { get; set; }
        /// <summary>
        /// Abate (Sim/Não)
        /// </summary>
        public int AbateProduto { get; set; }

        public ZendelinErpProduto()
        { }
    }
}
