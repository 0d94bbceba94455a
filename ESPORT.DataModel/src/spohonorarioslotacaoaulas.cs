/*
 * Holds an integer key and an empresa reference, null until assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarioslotacaoaulas
    {
        public int hon_id { get; set; }
    
        public virtual empresa empresa { get; set; }
    }
}
