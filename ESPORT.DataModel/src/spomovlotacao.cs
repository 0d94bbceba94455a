/*
 * Holds one record with an int id, two guid references, a timestamp, a direction string, an int
 * group reference and audit fields. Its single navigation reference is to spodispositivosgrupos.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spomovlotacao
    {
        public int lot_id { get; set; }
        public Nullable<System.Guid> lot_indid { get; set; }
        public Nullable<System.Guid> lot_prpid { get; set; }
        public Nullable<System.DateTime> lot_data { get; set; }
        /// <summary>
        /// A free string, so nothing here limits which direction values it may hold.
        /// </summary>
        public string lot_sentido { get; set; }
        public Nullable<int> lot_dgrid { get; set; }
        public Nullable<System.Guid> lot_opinsert { get; set; }
        public Nullable<System.Guid> lot_opmodified { get; set; }
        public Nullable<System.DateTime> lot_dtmodified { get; set; }

        public virtual spodispositivosgrupos spodispositivosgrupos { get; set; }
    }
}
