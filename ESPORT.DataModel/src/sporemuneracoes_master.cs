/*
 * Data class with one int field, remm_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporemuneracoes_master
    {
        public int remm_id { get; set; }
    }
}
