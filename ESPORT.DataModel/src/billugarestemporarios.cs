/*
 * Flat entity with an int id and nullable state, Guid, DateTime, text and number fields. It
 * declares no navigation properties, so related rows can be reached only through its id values by
 * separate queries.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class billugarestemporarios
    {
        public int ltmp_id { get; set; }
        public Nullable<short> ltmp_estado { get; set; }
        public Nullable<System.Guid> ltmp_opsessao { get; set; }
        public Nullable<System.Guid> ltmp_bevid { get; set; }
        public Nullable<System.DateTime> ltmp_data { get; set; }
        public string ltmp_setor { get; set; }
        public string ltmp_fila { get; set; }
        public Nullable<int> ltmp_numero { get; set; }
        public Nullable<int> ltmp_tdeid { get; set; }
        public Nullable<System.Guid> ltmp_opinsert { get; set; }
        public Nullable<System.DateTime> ltmp_dtinsert { get; set; }
        /// <summary>
        /// ltmp_idsessao is a string while ltmp_opsessao is a Guid, so the two cannot be compared
        /// directly.
        /// </summary>
        public string ltmp_idsessao { get; set; }
    }
}
