/*
 * Data class with one int field, revh_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporeversoes_hierarquia
    {
        public int revh_id { get; set; }
    }
}
