/*
 * Holds an identification document type with a description and the people that use it, in a set
 * that starts empty.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spodocidentificacao
    {
        public spodocidentificacao()
        {
            this.spoindividuos = new HashSet<spoindividuos>();
        }
    
        public int doc_id { get; set; }
        public string doc_descricao { get; set; }
    
        public virtual ICollection<spoindividuos> spoindividuos { get; set; }
    }
}
