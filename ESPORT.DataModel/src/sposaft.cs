/*
 * Data class with an int key and a non-nullable Guid, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sposaft
    {
        public int saft_id { get; set; }
        public System.Guid saft_indid { get; set; }
    }
}
