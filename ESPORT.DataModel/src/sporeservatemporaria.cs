/*
 * Data class with one int field, res_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeservatemporaria
    {
        public int res_id { get; set; }
    }
}
