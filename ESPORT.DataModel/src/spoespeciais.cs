/*
 * Holds an integer key and a set of spoperfilespeciais rows, which the constructor creates empty
 * so items can be added at once.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoespeciais
    {
        public spoespeciais()
        {
            this.spoperfilespeciais = new HashSet<spoperfilespeciais>();
        }
    
        public int pesp_id { get; set; }
    
        public virtual ICollection<spoperfilespeciais> spoperfilespeciais { get; set; }
    }
}
