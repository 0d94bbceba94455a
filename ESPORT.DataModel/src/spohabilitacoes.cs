/*
 * Holds only an integer key, hab_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohabilitacoes
    {
        public int hab_id { get; set; }
    }
}
