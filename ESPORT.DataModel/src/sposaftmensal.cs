/*
 * Data class with an int key and one reference to a spoprocessos object, which may be null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sposaftmensal
    {
        public int saf_id { get; set; }
    
        public virtual spoprocessos spoprocessos { get; set; }
    }
}
