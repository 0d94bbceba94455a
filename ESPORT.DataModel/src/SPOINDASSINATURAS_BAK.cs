/*
 * Partial entity class exposing a single integer column, indb_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class SPOINDASSINATURAS_BAK
    {
        public int indb_id { get; set; }
    }
}
