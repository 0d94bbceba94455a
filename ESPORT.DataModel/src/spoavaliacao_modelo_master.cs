/*
 * Partial entity class with an int avamm_id and a spoprojectos reference.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_modelo_master
    {
        public int avamm_id { get; set; }
    
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
