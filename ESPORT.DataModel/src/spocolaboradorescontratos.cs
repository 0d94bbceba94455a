/*
 * Part of the partial class spocolaboradorescontratos, holding only the int col2_id, which reads
 * zero until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocolaboradorescontratos
    {
        public int col2_id { get; set; }
    }
}
