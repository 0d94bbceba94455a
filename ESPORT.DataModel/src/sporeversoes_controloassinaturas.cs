/*
 * Data class with one int field, revc_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeversoes_controloassinaturas
    {
        public int revc_id { get; set; }
    }
}
