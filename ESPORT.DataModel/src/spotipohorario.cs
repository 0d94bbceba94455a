/*
 * Data class with one int field, tip2_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotipohorario
    {
        public int tip2_id { get; set; }
    }
}
