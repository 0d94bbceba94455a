/*
 * Describes one segment: an int id, an entity-type code, a description, status and self-service
 * flags, two layout names, notes and audit stamps. Many types point at it, so it exposes nine
 * collections, which the constructor creates empty, and four single references, which start null.
 * Two of those references are of type sposegmentos itself, and two collections hold
 * spoentsegmentos, so the same entity type can reach a segment through two separate relationships.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sposegmentos
    {
        /// <summary>
        /// Each collection gets its own empty HashSet, including both spoentsegmentos sets; sharing
        /// one set between spoentsegmentos and spoentsegmentos1 would merge two distinct
        /// relationships.
        /// </summary>
        public sposegmentos()
        {
            this.spoentidades = new HashSet<spoentidades>();
            this.spoindividuos = new HashSet<spoindividuos>();
            this.spotaxsegmentos = new HashSet<spotaxsegmentos>();
            this.spoindusers = new HashSet<spoindusers>();
            this.portalpacotes = new HashSet<portalpacotes>();
            this.spoentsegmentos = new HashSet<spoentsegmentos>();
            this.spoentsegmentos1 = new HashSet<spoentsegmentos>();
            this.spoutesegmentos = new HashSet<spoutesegmentos>();
            this.spoutilizacaolivreprecario = new HashSet<spoutilizacaolivreprecario>();
        }
    
        public int seg_id { get; set; }
        public string seg_tipoentidade { get; set; }
        public string seg_descricao { get; set; }
        public Nullable<bool> seg_status { get; set; }
        public Nullable<System.Guid> seg_opinsert { get; set; }
        public Nullable<System.DateTime> seg_dtinsert { get; set; }
        public Nullable<System.Guid> seg_opmodified { get; set; }
        public Nullable<System.DateTime> seg_dtmodified { get; set; }
        public string seg_layoutcartao { get; set; }
        public string seg_layoutacompanhante { get; set; }
        public Nullable<bool> seg_selfservice { get; set; }
        public string seg_notas { get; set; }
        public Nullable<bool> seg_comprovativo { get; set; }
    
        public virtual ICollection<spoentidades> spoentidades { get; set; }
        public virtual ICollection<spoindividuos> spoindividuos { get; set; }
        public virtual ICollection<spotaxsegmentos> spotaxsegmentos { get; set; }
        public virtual ICollection<spoindusers> spoindusers { get; set; }
        public virtual ICollection<portalpacotes> portalpacotes { get; set; }
        public virtual ICollection<spoentsegmentos> spoentsegmentos { get; set; }
        public virtual ICollection<spoentsegmentos> spoentsegmentos1 { get; set; }
        public virtual ICollection<spoutesegmentos> spoutesegmentos { get; set; }
        public virtual ICollection<spoutilizacaolivreprecario> spoutilizacaolivreprecario { get; set; }
        /// <summary>
        /// spoindusers1 and spoindusers2 are single users, separate from the spoindusers collection
        /// above; nothing in the class ties either one to seg_opinsert or seg_opmodified.
        /// </summary>
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoindusers spoindusers2 { get; set; }
        /// <summary>
        /// sposegmentos1 and sposegmentos2 are of this same type, so segments can link to segments;
        /// following them repeatedly can loop if rows point at each other.
        /// </summary>
        public virtual sposegmentos sposegmentos1 { get; set; }
        public virtual sposegmentos sposegmentos2 { get; set; }
    }
}
