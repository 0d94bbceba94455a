/*
 * Data class with one int field, revc3_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeversoes_controlomaster
    {
        public int revc3_id { get; set; }
    }
}
