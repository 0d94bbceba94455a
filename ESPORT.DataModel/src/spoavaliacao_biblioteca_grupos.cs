/*
 * Partial entity class exposing a single integer column, avabg_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_biblioteca_grupos
    {
        public int avabg_id { get; set; }
    }
}
