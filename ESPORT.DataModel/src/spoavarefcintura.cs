/*
 * Part of the partial class spoavarefcintura, holding only the int ava3_id, which reads zero until
 * it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavarefcintura
    {
        public int ava3_id { get; set; }
    }
}
