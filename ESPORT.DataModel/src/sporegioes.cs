/*
 * Data class with one int field, reg2_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporegioes
    {
        public int reg2_id { get; set; }
    }
}
