/*
 * Data class with an int key whose constructor starts its single spoprojectos collection as an
 * empty HashSet, so code can add to it without a null check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotcertificados
    {
        public spotcertificados()
        {
            this.spoprojectos = new HashSet<spoprojectos>();
        }
    
        public int tce_id { get; set; }
    
        public virtual ICollection<spoprojectos> spoprojectos { get; set; }
    }
}
