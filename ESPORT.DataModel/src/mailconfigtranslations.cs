/*
 * One translated description and text of a mailconfig entry, keyed by mcf_countryid.
 */
using System;

namespace ESPORT.DataModel
{
    public class mailconfigtranslations
    {
        public int mcf_id { get; set; }
        /// <summary>
        /// Nullable, so a translation row may exist without a parent mail entry.
        /// </summary>
        public Nullable<int> mcf_mailid { get; set; }
        public string mcf_countryid { get; set; }
        public string mcf_description { get; set; }
        public string mcf_text { get; set; }
        public Nullable<System.DateTime> mcf_dtinserted { get; set; }
        public Nullable<System.Guid> mcf_opmodified { get; set; }
        public Nullable<System.DateTime> mcf_dtmodified { get; set; }
    
        public virtual mailconfig mailconfig { get; set; }
    }
}
