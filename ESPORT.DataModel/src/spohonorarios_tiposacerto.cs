/*
 * Holds only an integer key, hont_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarios_tiposacerto
    {
        public int hont_id { get; set; }
    }
}
