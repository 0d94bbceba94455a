/*
 * Part of the partial class spodocumentos_dobs, holding only the int docd2_id, which reads zero
 * until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_dobs
    {
        public int docd2_id { get; set; }
    }
}
