/*
 * Join row that links an exercise to a piece of equipment through nullable int ids, with a status
 * flag and audit fields. Its audit navigations point to spoindividuos rather than spoindusers.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoavaexercicio_equipamento
    {
        public int aee_id { get; set; }
        public Nullable<int> aee_exeid { get; set; }
        public Nullable<int> aee_equid { get; set; }
        /// <summary>
        /// The status is nullable, so null is separate from an inactive false.
        /// </summary>
        public Nullable<bool> aee_status { get; set; }
        public Nullable<System.Guid> aee_opinsert { get; set; }
        public Nullable<System.DateTime> aee_dtinsert { get; set; }
        public Nullable<System.Guid> aee_opmodified { get; set; }
        public Nullable<System.DateTime> aee_dtmodified { get; set; }

        public virtual spoavaexercicios spoavaexercicios { get; set; }
        public virtual spoequipamentos spoequipamentos { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
    }
}
