/*
 * Part of the partial class spocancinscricoes_master, holding only the int canm2_id, which reads
 * zero until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocancinscricoes_master
    {
        public int canm2_id { get; set; }
    }
}
