/*
 * Links a device, a project and a rule with an optional order. It has no separate key, and its
 * three id properties use mixed int and Guid types.
 */
using System;

namespace ESPORT.DataModel
{
    public class spodispositivosregras
    {
        public int dre_disid { get; set; }
        public System.Guid dre_proid { get; set; }
        public int dre_regid { get; set; }
        public Nullable<int> dre_ordem { get; set; }
    
        public virtual spocaregras spocaregras { get; set; }
        public virtual spodispositivos spodispositivos { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
