/*
 * Entity with only a Guid key and no other mapped members.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spouteestados
    {
        public System.Guid ute_id { get; set; }
    }
}
