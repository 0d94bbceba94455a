/*
 * Holds an integer key and a set of spoavaexercicio_equipamento rows. The constructor creates the
 * set empty, so items can be added right away.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoequipamentos
    {
        public spoequipamentos()
        {
            this.spoavaexercicio_equipamento = new HashSet<spoavaexercicio_equipamento>();
        }
    
        public int equ_id { get; set; }
    
        public virtual ICollection<spoavaexercicio_equipamento> spoavaexercicio_equipamento { get; set; }
    }
}
