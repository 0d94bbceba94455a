/*
 * Holds only an integer key, honc_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarios_controloassinaturas
    {
        public int honc_id { get; set; }
    }
}
