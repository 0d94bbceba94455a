/*
 * Header for a set of price-change lines: description, centre id, change date, a form text with a
 * nullable percentage or value, three nullable option flags, and required insert audit fields. Its
 * detail collection starts empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoaltprecos_master
    {
        public spoaltprecos_master()
        {
            this.spoaltprecos_detalhes = new HashSet<spoaltprecos_detalhes>();
        }

        public int apm_id { get; set; }
        public string apm_descricao { get; set; }
        public string apm_cenid { get; set; }
        public System.DateTime apm_dtalteracao { get; set; }
        public string apm_forma { get; set; }
        public Nullable<decimal> apm_percval { get; set; }
        /// <summary>
        /// For each of these three flags, null is a separate state from false.
        /// </summary>
        public Nullable<bool> apm_compensaradiantados { get; set; }
        public Nullable<bool> apm_penalizaratrasados { get; set; }
        public Nullable<bool> apm_naotabelados { get; set; }
        /// <summary>
        /// Only the insert pair exists here, and both fields are required; there is no modified
        /// pair.
        /// </summary>
        public System.Guid apm_opinsert { get; set; }
        public System.DateTime apm_dtinsert { get; set; }

        public virtual ICollection<spoaltprecos_detalhes> spoaltprecos_detalhes { get; set; }
        public virtual spocentros spocentros { get; set; }
        public virtual spoindusers spoindusers { get; set; }
    }
}
