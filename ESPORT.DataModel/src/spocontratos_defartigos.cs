/*
 * Holds one article definition with title, text, status and audit fields. Its collection lists the
 * join rows that place the article in contract models.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spocontratos_defartigos
    {
        /// <summary>
        /// Starts the join collection as an empty set so code can add to it straight away.
        /// </summary>
        public spocontratos_defartigos()
        {
            this.spocontratos_artigos = new HashSet<spocontratos_artigos>();
        }
    
        public int art_id { get; set; }
        public string art_titulo { get; set; }
        public string art_texto { get; set; }
        public Nullable<bool> art_status { get; set; }
        public Nullable<System.Guid> art_opinsert { get; set; }
        public Nullable<System.DateTime> art_dtinsert { get; set; }
        public Nullable<System.Guid> art_opmodified { get; set; }
        public Nullable<System.DateTime> art_dtmodified { get; set; }
    
        public virtual ICollection<spocontratos_artigos> spocontratos_artigos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
