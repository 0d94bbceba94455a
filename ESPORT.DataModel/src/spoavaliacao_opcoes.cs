/*
 * Partial entity class with an int avao_id and references to spoavaan_opcoes_master and
 * spoprojectos.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_opcoes
    {
        public int avao_id { get; set; }
    
        public virtual spoavaan_opcoes_master spoavaan_opcoes_master { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
