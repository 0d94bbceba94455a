/*
 * Partial entity class exposing a single integer column, avaam_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_agenda_master
    {
        public int avaam_id { get; set; }
    }
}
