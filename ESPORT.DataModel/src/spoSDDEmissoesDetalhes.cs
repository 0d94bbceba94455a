/*
 * Entity for one line of an SDD emission: processing dates, member id, account and reference
 * strings, amount, and references to its emission, reference and SEPA reason, plus a collection of
 * justification rows.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoSDDEmissoesDetalhes
    {
        /// <summary>
        /// Starts the justification collection empty so rows can be added to a new line without a
        /// null check.
        /// </summary>
        public spoSDDEmissoesDetalhes()
        {
            this.spoSDDEmissoesJustificacoes = new HashSet<spoSDDEmissoesJustificacoes>();
        }
    
        public int sed_id { get; set; }
        public Nullable<bool> sed_concluido { get; set; }
        public Nullable<System.DateTime> sed_datamax { get; set; }
        public Nullable<System.DateTime> sed_dataproc { get; set; }
        public Nullable<System.Guid> sed_indid { get; set; }
        public string sed_nemissao { get; set; }
        public string sed_nib { get; set; }
        public string sed_nlinha { get; set; }
        public string sed_referencia { get; set; }
        public string sed_sitconta { get; set; }
        /// <summary>
        /// Nullable, so a line may carry no amount.
        /// </summary>
        public Nullable<decimal> sed_valor { get; set; }
    
        public virtual spoSDDEmissoes spoSDDEmissoes { get; set; }
        public virtual ICollection<spoSDDEmissoesJustificacoes> spoSDDEmissoesJustificacoes { get; set; }
        public virtual spoSDDReferencias spoSDDReferencias { get; set; }
        public virtual spoSEPAMotivosCobranca spoSEPAMotivosCobranca { get; set; }
    }
}
