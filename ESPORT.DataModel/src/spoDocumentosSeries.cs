/*
 * Partial entity class with an int id, a nullable number and a string dse_tipoid.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoDocumentosSeries
    {
        public int dse_id { get; set; }
        public Nullable<int> dse_numero { get; set; }
        public string dse_tipoid { get; set; }
    }
}
