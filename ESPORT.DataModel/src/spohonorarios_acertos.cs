/*
 * Holds an integer key and a spoprojectos reference, which is null until assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarios_acertos
    {
        public int hona_id { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
