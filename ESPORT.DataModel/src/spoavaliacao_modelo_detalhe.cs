/*
 * Partial entity class exposing a single integer column, avamd_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_modelo_detalhe
    {
        public int avamd_id { get; set; }
    }
}
