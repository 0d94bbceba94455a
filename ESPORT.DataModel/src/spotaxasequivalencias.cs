/*
 * Holds a txe_id key, three nullable Guid columns and audit fields, with two references each to
 * spotaxas and spoindusers. Every column but txe_id is nullable, so either end may be absent.
 */
using System;

namespace ESPORT.DataModel
{
    public class spotaxasequivalencias
    {
        public System.Guid txe_id { get; set; }
        public Nullable<System.Guid> txe_taxidori { get; set; }
        public Nullable<System.Guid> txe_taxiddes { get; set; }
        public Nullable<System.Guid> tax_taxidbdexterna { get; set; }
        public Nullable<System.Guid> txe_opinsert { get; set; }
        public Nullable<System.DateTime> txe_dtinsert { get; set; }
        public Nullable<System.Guid> txe_opmodified { get; set; }
        public Nullable<System.DateTime> txe_dtmodified { get; set; }

        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual spotaxas spotaxas1 { get; set; }
    }
}
