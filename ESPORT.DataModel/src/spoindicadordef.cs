/*
 * Pairs an integer key with two collections, which the constructor starts as empty HashSets so Add
 * works at once; setters may still replace them.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindicadordef
    {
        public spoindicadordef()
        {
            this.spoobjectivos = new HashSet<spoobjectivos>();
            this.spoperfilindicadores = new HashSet<spoperfilindicadores>();
        }
    
        public int idc_id { get; set; }
    
        public virtual ICollection<spoobjectivos> spoobjectivos { get; set; }
        public virtual ICollection<spoperfilindicadores> spoperfilindicadores { get; set; }
    }
}
