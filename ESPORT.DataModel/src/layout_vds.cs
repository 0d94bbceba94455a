/*
 * A layout row keyed by a short id, with the spotdocumentos that use it; that set starts empty.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class layout_vds
    {
        public layout_vds()
        {
            this.spotdocumentos = new HashSet<spotdocumentos>();
        }
    
        public short lvd_id { get; set; }
        public string lvd_layout { get; set; }
    
        public virtual ICollection<spotdocumentos> spotdocumentos { get; set; }
    }
}
