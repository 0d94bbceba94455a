/*
 * Holds one entry tied to a spoindividuos record, with a timestamp, a short value and two text
 * fields.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class sponpsregisto
    {
        public int npsr_id { get; set; }
        public Nullable<System.Guid> npsr_indid { get; set; }
        public Nullable<System.DateTime> npsr_data { get; set; }
        /// <summary>
        /// Held as a short, so it fits -32768 to 32767. No narrower range is enforced here.
        /// </summary>
        public Nullable<short> npsr_pontos { get; set; }
        public string npsr_obs { get; set; }
        public string npsr_input { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }
    }
}
