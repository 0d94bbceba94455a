/*
 * Entity for a sector row, keyed by the int set_id, with a description and a free-text config
 * string. Detail rows in bilrectipologias_detalhe and entries in biltaxahorarios point at a sector
 * by tde_setid and tho_setid, and this class reaches them through its two reverse collections.
 */
namespace ESPORT.DataModel
{
    using System.Collections.Generic;
    
    public partial class bilsetores
    {
        /// <summary>
        /// Both reverse collections start empty; the class has no audit columns.
        /// </summary>
        public bilsetores()
        {
            this.bilrectipologias_detalhe = new HashSet<bilrectipologias_detalhe>();
            this.biltaxahorarios = new HashSet<biltaxahorarios>();
        }
    
        public int set_id { get; set; }
        public string set_descricao { get; set; }
        public string set_config { get; set; }
    
        public virtual ICollection<bilrectipologias_detalhe> bilrectipologias_detalhe { get; set; }
        public virtual ICollection<biltaxahorarios> biltaxahorarios { get; set; }
    }
}
