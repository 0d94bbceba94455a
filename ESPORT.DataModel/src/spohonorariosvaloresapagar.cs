/*
 * Holds an integer key and a spoprojectos reference, null until assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorariosvaloresapagar
    {
        public int hon2_id { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
