/*
 * Holds one oliescetarias record: an int id, an optional Guid ee_proid, a bool? flag, a string,
 * two optional year-bound ints, insert and modify stamps and one spoprojectos reference.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class oliescetarias
    {
        public int ee_id { get; set; }
        public Nullable<System.Guid> ee_proid { get; set; }
        public Nullable<bool> ee_deficiente { get; set; }
        public string ee_generos { get; set; }
        /// <summary>
        /// ee_anomin and ee_anomax are separate int? values; nothing here keeps the minimum at or
        /// below the maximum.
        /// </summary>
        public Nullable<int> ee_anomin { get; set; }
        public Nullable<int> ee_anomax { get; set; }
        public Nullable<System.Guid> ee_opinsert { get; set; }
        public Nullable<System.DateTime> ee_dtinsert { get; set; }
        public Nullable<System.Guid> ee_opmodified { get; set; }
        public Nullable<System.DateTime> ee_dtmodified { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
