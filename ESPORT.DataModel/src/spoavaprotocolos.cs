/*
 * Part of the partial class spoavaprotocolos, holding only the int ava2_id, which reads zero until
 * it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaprotocolos
    {
        public int ava2_id { get; set; }
    }
}
