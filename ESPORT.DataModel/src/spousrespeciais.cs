/*
 * Data class with one int field, usr2_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spousrespeciais
    {
        public int usr2_id { get; set; }
    }
}
