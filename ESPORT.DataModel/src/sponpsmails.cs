/*
 * Holds one summary row with an int id, a string reference, a timestamp, a guid reference and
 * three nullable int counters. It references spocentros and spoindividuos.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class sponpsmails
    {
        public int npsm_id { get; set; }
        public string npsm_cenid { get; set; }
        public Nullable<System.DateTime> npsm_data { get; set; }
        public Nullable<System.Guid> npsm_operador { get; set; }
        /// <summary>
        /// Nullable counters, so a missing count stays null rather than 0.
        /// </summary>
        public Nullable<int> npsm_enviados { get; set; }
        public Nullable<int> npsm_erros { get; set; }
        public Nullable<int> npsm_semconsent { get; set; }

        public virtual spocentros spocentros { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
    }
}
