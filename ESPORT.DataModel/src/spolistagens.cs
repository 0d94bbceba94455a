/*
 * Holds one spolistagens entry with text and numeric settings, last-run details and a publish
 * flag. It owns a collection of spoperfillistagens, which the constructor creates empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spolistagens
    {
        public spolistagens()
        {
            this.spoperfillistagens = new HashSet<spoperfillistagens>();
        }
    
        public int lis_id { get; set; }
        public string lis_tipo { get; set; }
        public string lis_listagem { get; set; }
        /// <summary>
        /// lis_runtime, lis_norec and lis_timeout are nullable ints, so a missing value reads as
        /// null, not 0.
        /// </summary>
        public Nullable<int> lis_runtime { get; set; }
        public Nullable<int> lis_norec { get; set; }
        public Nullable<int> lis_timeout { get; set; }
        public Nullable<System.Guid> lis_opexecute { get; set; }
        public Nullable<System.DateTime> lis_dtexecute { get; set; }
        public Nullable<bool> lis_publicado { get; set; }
        public string lis_descricao { get; set; }
        public Nullable<System.Guid> lis_opmodified { get; set; }
        public Nullable<System.DateTime> lis_dtmodified { get; set; }
    
        public virtual ICollection<spoperfillistagens> spoperfillistagens { get; set; }
    }
}
