/*
 * Partial entity class exposing a single integer column, avabm_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_biblioteca_master
    {
        public int avabm_id { get; set; }
    }
}
