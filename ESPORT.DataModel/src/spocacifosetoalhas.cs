/*
 * Part of the partial class spocacifosetoalhas, holding only the int cac2_id, which reads zero
 * until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocacifosetoalhas
    {
        public int cac2_id { get; set; }
    }
}
