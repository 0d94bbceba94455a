/*
 * Holds only an integer key, hond_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarios_detalhe
    {
        public int hond_id { get; set; }
    }
}
