/*
 * Part of spocancelamentos_master, with an int canm_id and a spomotivos reference that starts
 * null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocancelamentos_master
    {
        public int canm_id { get; set; }
    
        public virtual spomotivos spomotivos { get; set; }
    }
}
