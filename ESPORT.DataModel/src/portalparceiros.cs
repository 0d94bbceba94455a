/*
 * Holds one row keyed by par_id with par_nome, par_protocolo, par_logotipo and par_link strings
 * and a nullable order. It also holds nullable Guid and DateTime insert and modify pairs, linked
 * to two spoindusers objects.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalparceiros
    {
        public int par_id { get; set; }
        /// <summary>
        /// Nullable bool, so a status of null is a third state beside true and false.
        /// </summary>
        public Nullable<bool> par_status { get; set; }
        public string par_nome { get; set; }
        public string par_protocolo { get; set; }
        public string par_logotipo { get; set; }
        public string par_link { get; set; }
        public Nullable<int> par_ordem { get; set; }
        public Nullable<System.Guid> par_opinsert { get; set; }
        public Nullable<System.DateTime> par_dtinsert { get; set; }
        public Nullable<System.Guid> par_opmodified { get; set; }
        public Nullable<System.DateTime> par_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
