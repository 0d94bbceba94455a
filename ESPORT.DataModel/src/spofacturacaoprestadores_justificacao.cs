/*
 * Holds one Guid-keyed row of nullable ids, string codes and decimal figures, with references to
 * empresa, spoinscricoes and spotaxas.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spofacturacaoprestadores_justificacao
    {
        public System.Guid fpj_id { get; set; }
        public string fpj_anomes { get; set; }
        public Nullable<System.Guid> fpj_cdeid { get; set; }
        public string fpj_centropt { get; set; }
        public string fpj_cnmid { get; set; }
        public string fpj_codtdpt { get; set; }
        /// <summary>
        /// fpj_empid is a nullable int while fpj_empidpt is a string, so comparing them requires a
        /// conversion.
        /// </summary>
        public Nullable<int> fpj_empid { get; set; }
        public string fpj_empidpt { get; set; }
        public Nullable<System.Guid> fpj_entid { get; set; }
        public Nullable<System.Guid> fpj_indid { get; set; }
        public Nullable<System.Guid> fpj_insid { get; set; }
        public Nullable<int> fpj_numeropt { get; set; }
        public Nullable<System.Guid> fpj_taxid { get; set; }
        public string fpj_taxterctt { get; set; }
        /// <summary>
        /// fpj_tcocomperc and fpj_tcocomvalor are separate nullable decimals; nothing here derives
        /// one from the other.
        /// </summary>
        public Nullable<decimal> fpj_tcocomperc { get; set; }
        public Nullable<decimal> fpj_tcocomvalor { get; set; }
        public Nullable<int> fpj_tcoid { get; set; }
        public string fpj_tcotipo { get; set; }
        /// <summary>
        /// fpj_valorinc and fpj_valorincpt are independent nullable decimals. Lifted arithmetic on
        /// them gives null when either operand is null, so 10m + null yields null.
        /// </summary>
        public Nullable<decimal> fpj_valorinc { get; set; }
        public Nullable<decimal> fpj_valorincpt { get; set; }
    
        public virtual empresa empresa { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
