/*
 * Data class with one int field, reec3_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeembolsos_controlomaster
    {
        public int reec3_id { get; set; }
    }
}
