/*
 * Entity with a Guid key, a date, a description, a type and an amount, plus navigations to one
 * spodocumentos_detalhe, one spoinscricoes and one spomovime. Every column except ul_id is
 * nullable, so code that reads these rows must handle missing values.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoutilizacaolivre
    {
        public System.Guid ul_id { get; set; }
        public Nullable<System.DateTime> ul_data { get; set; }
        public string ul_descricao { get; set; }
        public Nullable<System.Guid> ul_indid { get; set; }
        public Nullable<System.Guid> ul_movid { get; set; }
        public Nullable<bool> ul_status { get; set; }
        public Nullable<int> ul_tipo { get; set; }
        public Nullable<decimal> ul_valor { get; set; }
    
        public virtual spodocumentos_detalhe spodocumentos_detalhe { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spomovime spomovime { get; set; }
    }
}
