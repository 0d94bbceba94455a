/*
 * Holds one portalbilpacotes record: an int id, required bool flags, strings, optional ordering
 * and sizes, optional Guids and dates, validity day and hour counts, insert and modify stamps, and
 * references to bileventos, sporecintos, spotaxas and two spoindusers objects. It also links to
 * other portalbilpacotes through two collections and two single references. The constructor fills
 * all six collection properties with empty sets, while every single reference stays null until
 * assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalbilpacotes
    {
        /// <summary>
        /// Runs before any caller code, so the six collections, including both self-typed ones, can
        /// be added to at once; public setters still let callers replace any of them with another
        /// collection or null.
        /// </summary>
        public portalbilpacotes()
        {
            this.portalcarrinhocompras = new HashSet<portalcarrinhocompras>();
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.portalbilpacotes_traducoes = new HashSet<portalbilpacotes_traducoes>();
            this.portalbilpacotes1 = new HashSet<portalbilpacotes>();
            this.portalbilpacotes_images = new HashSet<portalbilpacotes_images>();
            this.portalbilpacotes11 = new HashSet<portalbilpacotes>();
        }
    
        public int bil_id { get; set; }
        /// <summary>
        /// bil_status, bil_tempolimite and bil_limpacarrinho are non-nullable bools, so a new
        /// instance starts with all three false rather than null.
        /// </summary>
        public bool bil_status { get; set; }
        public string bil_titulo { get; set; }
        public string bil_subtitulo { get; set; }
        public string bil_texto { get; set; }
        public Nullable<int> bil_ordem { get; set; }
        public Nullable<short> bil_tamanhoportal { get; set; }
        public Nullable<short> bil_tamanhosa { get; set; }
        public string bil_popup { get; set; }
        public string bil_filtro { get; set; }
        public Nullable<System.Guid> bil_bevid { get; set; }
        public Nullable<System.Guid> bil_taxid { get; set; }
        public Nullable<System.Guid> bil_recid { get; set; }
        /// <summary>
        /// bil_inicio and bil_termino are independent DateTime? values; no check here orders them.
        /// </summary>
        public Nullable<System.DateTime> bil_inicio { get; set; }
        public Nullable<System.DateTime> bil_termino { get; set; }
        public Nullable<bool> bil_favorito { get; set; }
        public bool bil_tempolimite { get; set; }
        public bool bil_limpacarrinho { get; set; }
        /// <summary>
        /// Two separate int? counts; either can be null while the other is set.
        /// </summary>
        public Nullable<int> bil_validadeMBdias { get; set; }
        public Nullable<int> bil_validadeMBhorasantes { get; set; }
        public Nullable<System.Guid> bil_opinsert { get; set; }
        public Nullable<System.DateTime> bil_dtinsert { get; set; }
        public Nullable<System.Guid> bil_opmodified { get; set; }
        public Nullable<System.DateTime> bil_dtmodified { get; set; }
        /// <summary>
        /// bil_familiabilid and bil_copiadode are int?, the same underlying type as bil_id, but
        /// nothing in this class resolves them to objects.
        /// </summary>
        public Nullable<int> bil_familiabilid { get; set; }
        public string bil_rodape { get; set; }
        public string bil_imagesStyle { get; set; }
        /// <summary>
        /// System.Nullable&lt;bool&gt; is the same type as the Nullable&lt;bool&gt; used elsewhere;
        /// only the spelling differs.
        /// </summary>
        public System.Nullable<bool> bil_publicado { get; set; }
        public Nullable<int> bil_copiadode { get; set; }

        public virtual bileventos bileventos { get; set; }
        public virtual sporecintos sporecintos { get; set; }
        public virtual spotaxas spotaxas { get; set; }

        /// <summary>
        /// Collections filled by the constructor; the shown class never updates the other side of
        /// any of these links.
        /// </summary>
        public virtual ICollection<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<portalbilpacotes_traducoes> portalbilpacotes_traducoes { get; set; }
        /// <summary>
        /// portalbilpacotes1 and portalbilpacotes11 are collections of this same type, and
        /// portalbilpacotes2 and portalbilpacotes3 are single self references; each property is
        /// independent, so setting one leaves the others unchanged.
        /// </summary>
        public virtual ICollection<portalbilpacotes> portalbilpacotes1 { get; set; }
        public virtual portalbilpacotes portalbilpacotes2 { get; set; }
        public virtual System.Collections.Generic.ICollection<portalbilpacotes_images> portalbilpacotes_images { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        /// <summary>
        /// Written with the full System.Collections.Generic namespace, but the same ICollection
        /// type as the collections above.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<portalbilpacotes> portalbilpacotes11 { get; set; }
        public virtual portalbilpacotes portalbilpacotes3 { get; set; }
    }
}
