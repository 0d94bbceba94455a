/*
 * Data class with one int field, tim_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotimecontrol
    {
        public int tim_id { get; set; }
    }
}
