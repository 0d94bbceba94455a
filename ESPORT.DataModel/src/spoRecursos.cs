/*
 * Partial entity class exposing a single integer column, rec2_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoRecursos
    {
        public int rec2_id { get; set; }
    }
}
