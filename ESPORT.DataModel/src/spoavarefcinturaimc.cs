/*
 * Part of the partial class spoavarefcinturaimc, holding only the int ava4_id, which reads zero
 * until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavarefcinturaimc
    {
        public int ava4_id { get; set; }
    }
}
