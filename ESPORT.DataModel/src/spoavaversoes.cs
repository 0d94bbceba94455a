/*
 * Part of the partial class spoavaversoes, holding only the int ava10_id, which reads zero until
 * it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaversoes
    {
        public int ava10_id { get; set; }
    }
}
