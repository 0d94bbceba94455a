/*
 * Holds one record with a status flag, date and validity timestamps, several text fields, flags
 * and audit fields. It owns a set of sponotimages and a set of sponoticias_traducoes, and both
 * element types carry a sponoticias reference of their own. The constructor starts both sets
 * empty, so images and related text rows can be added to a new instance right away. Two
 * spoindusers references are kept as separate relationships.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class sponoticias
    {
        public sponoticias()
        {
            this.sponotimages = new HashSet<sponotimages>();
            this.sponoticias_traducoes = new HashSet<sponoticias_traducoes>();
        }

        public System.Guid not_id { get; set; }
        public Nullable<bool> not_status { get; set; }
        public Nullable<System.DateTime> not_data { get; set; }
        /// <summary>
        /// Nullable, so a record may have no validity date. Comparing a null value with &lt; or
        /// &gt; gives false.
        /// </summary>
        public Nullable<System.DateTime> not_validade { get; set; }
        public string not_titulo { get; set; }
        public string not_resumo { get; set; }
        public string not_corpo { get; set; }
        public string not_objecto { get; set; }
        public string not_anexo { get; set; }
        public string not_onde { get; set; }
        public Nullable<bool> not_profissional { get; set; }
        public Nullable<bool> not_facebook { get; set; }
        public Nullable<System.Guid> not_opinsert { get; set; }
        public Nullable<System.DateTime> not_dtinsert { get; set; }
        public Nullable<System.Guid> not_opmodified { get; set; }
        public Nullable<System.DateTime> not_dtmodified { get; set; }
        /// <summary>
        /// A separate string from not_corpo. Nothing here copies one into the other, so each is set
        /// on its own.
        /// </summary>
        public string not_corpoapp { get; set; }
        public Nullable<bool> not_app { get; set; }

        public virtual ICollection<sponotimages> sponotimages { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<sponoticias_traducoes> sponoticias_traducoes { get; set; }
    }
}
