/*
 * Holds only an integer key, honh_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarios_hierarquia
    {
        public int honh_id { get; set; }
    }
}
