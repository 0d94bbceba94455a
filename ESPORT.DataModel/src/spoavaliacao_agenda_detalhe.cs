/*
 * Partial entity class with an int avaad_id and a spoprojectos reference.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_agenda_detalhe
    {
        public int avaad_id { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
