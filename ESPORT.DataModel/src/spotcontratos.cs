/*
 * Data class with an int key, a nullable status flag and a string, whose constructor starts its
 * single spoprojectos collection empty so code can add to it without a null check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotcontratos
    {
        public spotcontratos()
        {
            this.spoprojectos = new HashSet<spoprojectos>();
        }
    
        public int tco_id { get; set; }
        public Nullable<bool> tco_status { get; set; }
        public string tco_tipo { get; set; }
    
        public virtual ICollection<spoprojectos> spoprojectos { get; set; }
    }
}
