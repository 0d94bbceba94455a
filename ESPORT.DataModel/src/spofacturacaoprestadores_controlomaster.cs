/*
 * Holds only an integer key, facc3_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spofacturacaoprestadores_controlomaster
    {
        public int facc3_id { get; set; }
    }
}
