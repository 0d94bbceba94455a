/*
 * Partial entity class exposing a single integer column, avabd_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_biblioteca_detalhe
    {
        public int avabd_id { get; set; }
    }
}
