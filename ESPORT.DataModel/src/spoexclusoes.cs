/*
 * Holds an integer key and references to one spoprojectos and one spotaxas object, both null until
 * assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoexclusoes
    {
        public int exc_id { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
