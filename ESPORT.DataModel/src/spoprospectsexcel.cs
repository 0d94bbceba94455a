/*
 * Data class with one int field, pro2_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoprospectsexcel
    {
        public int pro2_id { get; set; }
    }
}
