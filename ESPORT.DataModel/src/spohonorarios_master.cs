/*
 * Holds only an integer key, honm_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarios_master
    {
        public int honm_id { get; set; }
    }
}
