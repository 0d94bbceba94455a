/*
 * Data class with one int field, reec_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeembolsos_controloassinaturas
    {
        public int reec_id { get; set; }
    }
}
