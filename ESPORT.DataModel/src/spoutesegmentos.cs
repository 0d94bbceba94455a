/*
 * Entity with an integer key and a single navigation to one sposegmentos.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoutesegmentos
    {
        public int ute2_id { get; set; }
    
        public virtual sposegmentos sposegmentos { get; set; }
    }
}
