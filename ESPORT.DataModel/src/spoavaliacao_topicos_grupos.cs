/*
 * Partial entity class exposing a single integer column, avatg_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_topicos_grupos
    {
        public int avatg_id { get; set; }
    }
}
