/*
 * Data class with one int field, txm_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotxmodels
    {
        public int txm_id { get; set; }
    }
}
