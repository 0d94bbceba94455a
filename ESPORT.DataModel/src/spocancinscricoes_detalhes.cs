/*
 * Part of spocancinscricoes_detalhes, with an int cand2_id and a spoinscricoes reference that
 * starts null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocancinscricoes_detalhes
    {
        public int cand2_id { get; set; }
    
        public virtual spoinscricoes spoinscricoes { get; set; }
    }
}
