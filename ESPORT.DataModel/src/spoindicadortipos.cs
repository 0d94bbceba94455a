/*
 * Holds one integer key, ind4_id, and no other data.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindicadortipos
    {
        public int ind4_id { get; set; }
    }
}
