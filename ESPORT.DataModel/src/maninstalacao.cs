/*
 * An installation with a description, status, centre id, min_piso number and descriptor text,
 * grouping the indicators that point to it.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class maninstalacao
    {
        /// <summary>
        /// Starts the indicator set empty.
        /// </summary>
        public maninstalacao()
        {
            this.manindicador = new HashSet<manindicador>();
        }

        public int min_id { get; set; }
        public string min_descricao { get; set; }
        public Nullable<bool> min_status { get; set; }
        /// <summary>
        /// A string, like mid_cenid on the indicator.
        /// </summary>
        public string min_cenid { get; set; }
        public Nullable<int> min_piso { get; set; }
        public string min_descritor { get; set; }
        public string min_opinsert { get; set; }
        public Nullable<System.DateTime> min_dtinsert { get; set; }
        public string min_opmodified { get; set; }
        public Nullable<System.DateTime> min_dtmodified { get; set; }
    
        public virtual ICollection<manindicador> manindicador { get; set; }
        public virtual spocentros spocentros { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
    }
}
