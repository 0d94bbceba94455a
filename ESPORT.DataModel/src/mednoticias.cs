/*
 * Holds one mednoticias record: a Guid id, a non-nullable short status, three optional dates,
 * three strings, an optional Guid and one spoindusers reference. mnot_status is a value type, so a
 * new instance starts at 0 rather than null.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class mednoticias
    {
        public System.Guid mnot_id { get; set; }
        public short mnot_status { get; set; }
        public Nullable<System.DateTime> mnot_data { get; set; }
        public Nullable<System.DateTime> mnot_publicarate { get; set; }
        public string mnot_titulo { get; set; }
        public string mnot_resumo { get; set; }
        public string mnot_corpo { get; set; }
        public Nullable<System.Guid> mnot_opmodified { get; set; }
        public Nullable<System.DateTime> mnot_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
    }
}
