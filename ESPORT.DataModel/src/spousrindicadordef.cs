/*
 * Data class with one int field, usr3_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spousrindicadordef
    {
        public int usr3_id { get; set; }
    }
}
