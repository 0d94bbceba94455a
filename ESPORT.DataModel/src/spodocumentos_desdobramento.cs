/*
 * Holds one split line of a spodocumentos_detalhe entry, with an order number, several Guid links
 * and three nullable decimal amounts. It has two separate references to spodocumentos_detalhe and
 * references to timetable, enrolment, venue and tax records.
 */
using System;

namespace ESPORT.DataModel
{
    public class spodocumentos_desdobramento
    {
        public System.Guid cdh_id { get; set; }
        public Nullable<int> cdh_nordem { get; set; }
        public Nullable<System.Guid> cdh_cdeid { get; set; }
        public Nullable<System.Guid> cdh_cdecdeid { get; set; }
        public Nullable<System.Guid> cdh_insid { get; set; }
        public Nullable<System.Guid> cdh_taxid { get; set; }
        public Nullable<System.Guid> cdh_homid { get; set; }
        public Nullable<System.Guid> cdh_recid { get; set; }
        /// <summary>
        /// The three amounts are independent nullable decimals: the class does not compute
        /// cdh_valor from cdh_desconto or cdh_valormulta, and it does not require them to add up.
        /// </summary>
        public Nullable<decimal> cdh_desconto { get; set; }
        public Nullable<decimal> cdh_valormulta { get; set; }
        public Nullable<decimal> cdh_valor { get; set; }
    
        /// <summary>
        /// Two references to the same type are kept apart; nothing in the class says which one
        /// follows cdh_cdeid and which follows cdh_cdecdeid.
        /// </summary>
        public virtual spodocumentos_detalhe spodocumentos_detalhe { get; set; }
        public virtual spodocumentos_detalhe spodocumentos_detalhe1 { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual sporecintos sporecintos { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
