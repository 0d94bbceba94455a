/*
 * Part of the partial class spocancelamentos_detalhe, holding only the int cand_id, which reads
 * zero until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocancelamentos_detalhe
    {
        public int cand_id { get; set; }
    }
}
