/*
 * Holds an integer key, an empresa reference, and a set of spoinscricoes that the constructor
 * starts empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spofacturacaoprestadores_rendascfg
    {
        public spofacturacaoprestadores_rendascfg()
        {
            this.spoinscricoes = new HashSet<spoinscricoes>();
        }
    
        public int facr_id { get; set; }
    
        public virtual empresa empresa { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
    }
}
