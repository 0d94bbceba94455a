/*
 * Holds a mail text with its description, plus its translations, which start as an empty set.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class mailconfig
    {
        public mailconfig()
        {
            this.mailconfigtranslations = new HashSet<mailconfigtranslations>();
        }
    
        public int mail_id { get; set; }
        public string mail_description { get; set; }
        public string mail_text { get; set; }
        /// <summary>
        /// Only modification is recorded here, as an operator Guid and a date.
        /// </summary>
        public Nullable<System.Guid> mail_opmodified { get; set; }
        public Nullable<System.DateTime> mail_dtmodified { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual ICollection<mailconfigtranslations> mailconfigtranslations { get; set; }
    }
}
