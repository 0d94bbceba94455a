/*
 * Part of the partial class spocolaboradorescertificados, holding only the int col_id, which reads
 * zero until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocolaboradorescertificados
    {
        public int col_id { get; set; }
    }
}
