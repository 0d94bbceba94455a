/*
 * Data class with one int field, tem2_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotempblobs
    {
        public int tem2_id { get; set; }
    }
}
