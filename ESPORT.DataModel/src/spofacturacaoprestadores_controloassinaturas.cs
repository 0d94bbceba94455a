/*
 * Holds only an integer key, facc_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spofacturacaoprestadores_controloassinaturas
    {
        public int facc_id { get; set; }
    }
}
