/*
 * Part of spocancelamentos_justificacao, with an int canj_id and a spomotivos reference that
 * starts null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocancelamentos_justificacao
    {
        public int canj_id { get; set; }
    
        public virtual spomotivos spomotivos { get; set; }
    }
}
