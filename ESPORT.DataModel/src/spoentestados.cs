/*
 * Holds only an integer key, ent2_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoentestados
    {
        public int ent2_id { get; set; }
    }
}
