/*
 * Holds only an integer key, est_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoestados
    {
        public int est_id { get; set; }
    }
}
