/*
 * Holds one result row: an mpag_-prefixed block followed by three mp_ members, all read/write
 * auto-properties. mpag_id is the only non-nullable member.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class spo_selectDocumentoMeiosPagamento_Result
    {
        public System.Guid mpag_id { get; set; }
        public string mpag_centro { get; set; }
        public string mpag_codtd { get; set; }
        public Nullable<int> mpag_empid { get; set; }
        public Nullable<int> mpag_numero { get; set; }
        /// <summary>
        /// mpag_mpid and mp_id are both int?, so == between them is lifted. Two nulls compare
        /// equal, and a null against a number does not.
        /// </summary>
        public Nullable<int> mpag_mpid { get; set; }
        public string mpag_sigla { get; set; }
        public string mpag_mpnumero { get; set; }
        public string mpag_entidade { get; set; }
        public Nullable<System.DateTime> mpag_data { get; set; }
        public Nullable<decimal> mpag_valor { get; set; }
        public Nullable<System.Guid> mpag_opinsert { get; set; }
        public Nullable<System.DateTime> mpag_dtinsert { get; set; }
        public Nullable<System.Guid> mpag_opmodified { get; set; }
        public Nullable<System.DateTime> mpag_dtmodified { get; set; }

        public Nullable<int> mp_id { get; set; }
        public string mp_descricao { get; set; }
        public string mp_icone { get; set; }
    }
}
