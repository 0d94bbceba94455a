/*
 * Part of the partial class spoavarefimc, holding only the int ava6_id, which reads zero until it
 * is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavarefimc
    {
        public int ava6_id { get; set; }
    }
}
