/*
 * Detail row of an increase/discount table, keyed by a Guid. It carries an int acbd_cinid,
 * optional Guids for an individual, entity, enrolment and schedule, and a nullable decimal amount.
 * It also navigates to its spoacrescimosabatimentos_master and to related rows.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoacrescimosabatimentos_detalhes
    {
        public System.Guid acbd_id { get; set; }
        public int acbd_cinid { get; set; }
        public Nullable<System.Guid> acbd_indid { get; set; }
        public Nullable<System.Guid> acbd_entid { get; set; }
        public Nullable<System.Guid> acbd_insid { get; set; }
        public Nullable<System.Guid> acbd_homid { get; set; }
        public Nullable<System.Guid> acbd_abateacresc { get; set; }
        /// <summary>
        /// The amount is nullable, so a row may carry no value at all.
        /// </summary>
        public Nullable<decimal> acbd_valor { get; set; }
        /// <summary>
        /// Unlike most audit fields in this model, all four are non-nullable here; an unset
        /// DateTime holds DateTime.MinValue.
        /// </summary>
        public System.Guid acbd_opinsert { get; set; }
        public System.DateTime acbd_dtinsert { get; set; }
        public System.Guid acbd_opmodified { get; set; }
        public System.DateTime acbd_dtmodified { get; set; }

        public virtual spoacrescimosabatimentos_master spoacrescimosabatimentos_master { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoinscricoes spoinscricoes1 { get; set; }
    }
}
