/*
 * Part of the partial class spoavatreinos_master, holding only the int avam2_id, which reads zero
 * until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavatreinos_master
    {
        public int avam2_id { get; set; }
    }
}
