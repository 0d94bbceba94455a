/*
 * Holds an integer key and one spoprojectos reference that starts null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindicadorreg
    {
        public int ind3_id { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
