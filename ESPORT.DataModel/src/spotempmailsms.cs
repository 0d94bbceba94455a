/*
 * Data class with one int field, tem3_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotempmailsms
    {
        public int tem3_id { get; set; }
    }
}
