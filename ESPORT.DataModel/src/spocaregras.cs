/*
 * Part of spocaregras, pairing the int reg_id with a collection of spodispositivosregras.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocaregras
    {
        /// <summary>
        /// The collection starts as an empty HashSet, so adding works on a new instance. The public
        /// setter still allows replacing the set, or setting it to null.
        /// </summary>
        public spocaregras()
        {
            this.spodispositivosregras = new HashSet<spodispositivosregras>();
        }
    
        public int reg_id { get; set; }
    
        public virtual ICollection<spodispositivosregras> spodispositivosregras { get; set; }
    }
}
