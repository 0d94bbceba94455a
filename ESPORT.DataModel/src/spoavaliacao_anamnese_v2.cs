/*
 * Partial entity class with an int avaav_id and a spoavaan_opcoes_detalhes reference.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_anamnese_v2
    {
        public int avaav_id { get; set; }
    
        public virtual spoavaan_opcoes_detalhes spoavaan_opcoes_detalhes { get; set; }
    }
}
