/*
 * Part of the partial class spoavarefpressaoarterial, holding only the int ava7_id, which reads
 * zero until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavarefpressaoarterial
    {
        public int ava7_id { get; set; }
    }
}
