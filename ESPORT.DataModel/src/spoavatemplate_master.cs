/*
 * Part of the partial class spoavatemplate_master, holding only the int avam_id, which reads zero
 * until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavatemplate_master
    {
        public int avam_id { get; set; }
    }
}
