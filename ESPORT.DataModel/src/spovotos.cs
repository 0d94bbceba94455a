/*
 * Entity with only an integer key and no other mapped members.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spovotos
    {
        public int vot_id { get; set; }
    }
}
