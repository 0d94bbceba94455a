/*
 * Data class with one int field, usr4_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spousrmailsms
    {
        public int usr4_id { get; set; }
    }
}
