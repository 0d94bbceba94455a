/*
 * Stores a Guid-keyed, possibly null byte array with nullable elo_dtinsert/elo_dtmodified dates
 * and Guid operator fields.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoentlogos
    {
        public System.Guid elo_id { get; set; }
        public Nullable<System.DateTime> elo_dtinsert { get; set; }
        public Nullable<System.DateTime> elo_dtmodified { get; set; }
        /// <summary>
        /// May be null; this class sets no limit on the array's length.
        /// </summary>
        public byte[] elo_logo { get; set; }
        public Nullable<System.Guid> elo_opinsert { get; set; }
        public Nullable<System.Guid> elo_opmodified { get; set; }
    }
}
