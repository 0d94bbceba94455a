/*
 * Data class with one int field, remh_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporemuneracoes_horarios
    {
        public int remh_id { get; set; }
    }
}
