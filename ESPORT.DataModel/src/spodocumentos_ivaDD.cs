/*
 * Part of the partial class spodocumentos_ivaDD, holding only the int doci_id, which reads zero
 * until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_ivaDD
    {
        public int doci_id { get; set; }
    }
}
