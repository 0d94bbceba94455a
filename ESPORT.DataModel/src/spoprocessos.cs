/*
 * A record keyed by an int, with short status and state codes, dates, int counters, text fields, a
 * byte array and a collection of sposaftmensal items that the constructor creates empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoprocessos
    {
        public spoprocessos()
        {
            // Starting with an empty HashSet lets callers add items to a new instance without a
            // null check; the public setter can still replace it, including with null.
            this.sposaftmensal = new HashSet<sposaftmensal>();
        }
    
        public int prc_id { get; set; }
        public Nullable<bool> prc_status { get; set; }
        public Nullable<short> prc_proctipo { get; set; }
        public string prc_detail { get; set; }
        public Nullable<bool> prc_simultaneo { get; set; }
        public Nullable<System.DateTime> prc_inicio { get; set; }
        public Nullable<System.DateTime> prc_termino { get; set; }
        public string prc_opinserted { get; set; }
        public Nullable<bool> prc_recebido { get; set; }
        public Nullable<System.DateTime> prc_datarecebido { get; set; }
        public Nullable<int> prc_nitens { get; set; }
        /// <summary>
        /// Any ratio built from these int? counters is null if either value is null and truncates
        /// under integer division, e.g. 3 / 4 gives 0, so cast to decimal first.
        /// </summary>
        public Nullable<int> prc_itemcorrente { get; set; }
        public Nullable<short> prc_result { get; set; }
        public string prc_obs { get; set; }
        public string prc_operacao { get; set; }
        public byte[] prc_file { get; set; }
        public string prc_link { get; set; }
        public Nullable<int> prc_nitemsok { get; set; }
        public string prc_pshfilterphrase { get; set; }
        public string prc_pshargs { get; set; }
        public string prc_pshquery { get; set; }
        public Nullable<short> prc_state { get; set; }
        public Nullable<int> prc_pshid { get; set; }
        public Nullable<System.DateTime> prc_dtinserted { get; set; }
    
        public virtual ICollection<sposaftmensal> sposaftmensal { get; set; }
    }
}
