/*
 * A record keyed by a non-nullable Guid, with a date, an int count, a text description, a manual
 * flag and six nullable Guid keys, plus virtual references to seven related classes; it holds data
 * only and does not itself link the Guid keys to the references.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spopontos
    {
        public System.Guid pon_id { get; set; }
        public Nullable<System.Guid> pon_indid { get; set; }
        public Nullable<System.DateTime> pon_data { get; set; }
        public Nullable<bool> pon_manual { get; set; }
        public Nullable<int> pon_tpoid { get; set; }
        public string pon_descricao { get; set; }
        public Nullable<int> pon_pontos { get; set; }
        public Nullable<System.Guid> pon_insid { get; set; }
        public Nullable<System.Guid> pon_movid { get; set; }
        public Nullable<System.Guid> pon_chkid { get; set; }
        public Nullable<System.Guid> pon_cdeid { get; set; }
        public Nullable<System.Guid> pon_opinsert { get; set; }
        public Nullable<System.DateTime> pon_dtinsert { get; set; }
        public Nullable<System.Guid> pon_opmodified { get; set; }
        public Nullable<System.DateTime> pon_dtmodified { get; set; }
        public Nullable<bool> pon_status { get; set; }
    
        public virtual spodocumentos_detalhe spodocumentos_detalhe { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        /// <summary>
        /// Two references of type spoindusers, told apart only by the 1 suffix; nothing in this
        /// class ties either one to pon_opinsert or pon_opmodified.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spomovime spomovime { get; set; }
        public virtual spotiposponto spotiposponto { get; set; }
    }
}
