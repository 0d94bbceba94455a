/*
 * Part of the partial class spoavarefvo2, holding only the int ava8_id, which reads zero until it
 * is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavarefvo2
    {
        public int ava8_id { get; set; }
    }
}
