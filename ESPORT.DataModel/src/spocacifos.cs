/*
 * Part of spocacifos, pairing the int cac_id with a collection of spoinscricoestemporarias.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocacifos
    {
        /// <summary>
        /// Filling the collection with an empty HashSet lets callers enumerate it or Add to it at
        /// once. The setter stays public, so the set can still be replaced.
        /// </summary>
        public spocacifos()
        {
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
        }
    
        public int cac_id { get; set; }
    
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
    }
}
