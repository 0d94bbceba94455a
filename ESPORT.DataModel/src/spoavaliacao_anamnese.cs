/*
 * Partial entity class exposing a single integer column, avaa_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_anamnese
    {
        public int avaa_id { get; set; }
    }
}
