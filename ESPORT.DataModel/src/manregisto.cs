/*
 * One indicator reading: a timestamp, a nullable decimal value and a flag, linked through
 * mre_midid.
 */
using System;

namespace ESPORT.DataModel
{
    public class manregisto
    {
        public int mre_id { get; set; }
        public Nullable<System.DateTime> mre_datahora { get; set; }
        public Nullable<int> mre_midid { get; set; }
        public Nullable<decimal> mre_valor { get; set; }
        /// <summary>
        /// Nullable, so a reading can leave this flag unset rather than false.
        /// </summary>
        public Nullable<bool> mre_automatico { get; set; }
        public string mre_opinsert { get; set; }
        public Nullable<System.DateTime> mre_dtinsert { get; set; }
        public string mre_opmodified { get; set; }
        public Nullable<System.DateTime> mre_dtmodified { get; set; }
    
        public virtual manindicador manindicador { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
    }
}
