/*
 * Data class with an int key and three nullable values: a DateTime, a Guid and a short.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporelatorios_config
    {
        public int rc_id { get; set; }
        public Nullable<System.DateTime> rc_dtmodified { get; set; }
        public Nullable<System.Guid> rc_indid { get; set; }
        public Nullable<short> rc_opcaobase { get; set; }
    }
}
