/*
 * Holds one record keyed by a guid, with an int reference, a string period, a string reference,
 * two guid references, two decimal values and audit fields. It has six navigation references
 * across five types, two of them to spoindusers.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoobjectivos
    {
        public System.Guid obj_id { get; set; }
        public Nullable<int> obj_idcid { get; set; }
        public string obj_anomes { get; set; }
        public string obj_cenid { get; set; }
        public Nullable<System.Guid> obj_proid { get; set; }
        public Nullable<System.Guid> obj_indid { get; set; }
        /// <summary>
        /// Both decimals are nullable, so an expression like obj_n2n3 - obj_n1n2 gives null if
        /// either value is missing. For example, 50m - null is null, not 50.
        /// </summary>
        public Nullable<decimal> obj_n1n2 { get; set; }
        public Nullable<decimal> obj_n2n3 { get; set; }
        public Nullable<System.Guid> obj_opinsert { get; set; }
        public Nullable<System.DateTime> obj_dtinsert { get; set; }
        public Nullable<System.Guid> obj_opmodified { get; set; }
        public Nullable<System.DateTime> obj_dtmodified { get; set; }

        public virtual spocentros spocentros { get; set; }
        public virtual spoindicadordef spoindicadordef { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
