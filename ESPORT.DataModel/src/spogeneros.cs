/*
 * Holds only an integer key, gen_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spogeneros
    {
        public int gen_id { get; set; }
    }
}
