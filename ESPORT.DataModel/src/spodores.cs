/*
 * Pairs an integer key and a description with a set of related spocontactos rows.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodores
    {
        public spodores()
        {
            // Starts as an empty set, so callers can add items without a null check.
            this.spocontactos = new HashSet<spocontactos>();
        }
    
        public int dor_id { get; set; }
        public string dor_descricao { get; set; }
    
        public virtual ICollection<spocontactos> spocontactos { get; set; }
    }
}
