/*
 * Data class with an int key and one reference to a spoprojectos object, which may be null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporubricasprojetos
    {
        public int rub2_id { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
