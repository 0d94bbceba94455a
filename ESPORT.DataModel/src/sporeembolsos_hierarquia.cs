/*
 * Data class with one int field, reeh_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeembolsos_hierarquia
    {
        public int reeh_id { get; set; }
    }
}
