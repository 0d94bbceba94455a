/*
 * Holds one row with an int id and two strings, gpar_esq and gpar_dir, and lists the
 * spoacordofamiliar rows that refer to it.
 */
namespace ESPORT.DataModel
{
    using System.Collections.Generic;
    
    public class spoparentescos
    {
        public spoparentescos()
        {
            this.spoacordofamiliar = new HashSet<spoacordofamiliar>();
        }
    
        public int gpar_id { get; set; }
        public string gpar_esq { get; set; }
        public string gpar_dir { get; set; }
    
        public virtual ICollection<spoacordofamiliar> spoacordofamiliar { get; set; }
    }
}
