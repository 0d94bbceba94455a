/*
 * Holds one line of a spoorcamento_master, with an int id, two int references, a decimal value and
 * audit fields. It links to its master and to one sporubricasorcamentais record.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoorcamento_detalhe
    {
        public int ord_id { get; set; }
        public Nullable<int> ord_ormid { get; set; }
        public Nullable<int> ord_rubid { get; set; }
        /// <summary>
        /// A null here is not counted as zero in sums. Adding with + gives null, while LINQ Sum
        /// over decimal? skips nulls, so lines of 10, null and 5 sum to 15.
        /// </summary>
        public Nullable<decimal> ord_valor { get; set; }
        public Nullable<System.Guid> ord_opinsert { get; set; }
        public Nullable<System.DateTime> ord_dtinsert { get; set; }
        public Nullable<System.Guid> ord_opmodified { get; set; }
        public Nullable<System.DateTime> ord_dtmodified { get; set; }

        public virtual spoorcamento_master spoorcamento_master { get; set; }
        public virtual sporubricasorcamentais sporubricasorcamentais { get; set; }
    }
}
