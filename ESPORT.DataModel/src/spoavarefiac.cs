/*
 * Part of the partial class spoavarefiac, holding only the int ava5_id, which reads zero until it
 * is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavarefiac
    {
        public int ava5_id { get; set; }
    }
}
