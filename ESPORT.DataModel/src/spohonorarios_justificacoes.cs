/*
 * Holds only an integer key, honj_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohonorarios_justificacoes
    {
        public int honj_id { get; set; }
    }
}
