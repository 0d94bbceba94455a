/*
 * Holds only an integer key, fach_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spofacturacaoprestadores_hierarquia
    {
        public int fach_id { get; set; }
    }
}
