/*
 * Holds one record as plain properties with no behaviour: a run of three-state yes/no answers, the
 * dates around them, audit stamps, and a reference to the spoindividuos row it belongs to.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoPARQ
    {
        public int parq_id { get; set; }
        public System.Guid parq_indid { get; set; }
        public Nullable<System.DateTime> parq_data { get; set; }
        /// <summary>
        /// Each Nullable&lt;bool&gt; here has three states, so null (not answered) stays distinct
        /// from false; code that reads these values must handle null, for example with
        /// GetValueOrDefault().
        /// </summary>
        public Nullable<bool> parq_cardio { get; set; }
        public Nullable<bool> parq_peitocom { get; set; }
        public Nullable<bool> parq_peitosem { get; set; }
        public Nullable<bool> parq_equilibrio { get; set; }
        public Nullable<bool> parq_ossos { get; set; }
        public Nullable<bool> parq_pressao { get; set; }
        public Nullable<bool> parq_outra { get; set; }
        public Nullable<short> parq_assutente { get; set; }
        public Nullable<System.DateTime> parq_assutentedata { get; set; }
        public Nullable<bool> parq_mail { get; set; }
        public Nullable<System.DateTime> parq_maildata { get; set; }
        public System.Guid parq_opinsert { get; set; }
        public System.DateTime parq_dtinsert { get; set; }
        public System.Guid parq_opmodified { get; set; }
        public System.DateTime parq_dtmodified { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
    }
}
