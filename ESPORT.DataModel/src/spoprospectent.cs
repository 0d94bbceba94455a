/*
 * Data class keyed by a Guid whose constructor starts its single spocontactos collection empty, so
 * code can add to it without a null check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoprospectent
    {
        public spoprospectent()
        {
            this.spocontactos = new HashSet<spocontactos>();
        }
    
        public System.Guid pent_id { get; set; }
    
        public virtual ICollection<spocontactos> spocontactos { get; set; }
    }
}
