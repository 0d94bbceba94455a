/*
 * Entity for a row that pairs an integer key with an optional Guid and two optional flags, and
 * carries a navigation to one spotaxas.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spousrtaxas
    {
        public int utx_id { get; set; }
        public Nullable<System.Guid> utx_indid { get; set; }
        public Nullable<bool> utx_pode { get; set; }
        public Nullable<bool> utx_status { get; set; }
    
        public virtual spotaxas spotaxas { get; set; }
    }
}
