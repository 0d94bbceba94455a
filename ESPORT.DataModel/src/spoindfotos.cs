/*
 * Stores one picture as a byte array with a file name, a Guid key, and optional insert and modify
 * timestamps and operator Guids.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindfotos
    {
        public System.Guid ifo_id { get; set; }
        public Nullable<System.DateTime> ifo_dtinsert { get; set; }
        public Nullable<System.DateTime> ifo_dtmodified { get; set; }
        public byte[] ifo_foto { get; set; }
        public string ifo_nomeficheirocomextensao { get; set; }
        public Nullable<System.Guid> ifo_opinsert { get; set; }
        public Nullable<System.Guid> ifo_opmodified { get; set; }
    }
}
