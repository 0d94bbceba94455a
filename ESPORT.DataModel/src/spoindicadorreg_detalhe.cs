/*
 * Holds one integer key, indd_id, with no other state.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindicadorreg_detalhe
    {
        public int indd_id { get; set; }
    }
}
