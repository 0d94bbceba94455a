/*
 * Data class with one int field, usr_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spousracessos
    {
        public int usr_id { get; set; }
    }
}
