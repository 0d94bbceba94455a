/*
 * Holds one row keyed by a string Id, with paired text and style strings for title, subtitle, body
 * and footer. It has nullable short codes for order, type, item layout, card size and login flow,
 * and several bool switches. It owns sets of portalseccoes_images and portalseccoes_traducoes rows
 * and links to one spoprojectos and two Users objects. It refers to itself through the
 * portalseccoes1 collection and the single portalseccoes2 reference.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalseccoes
    {
        /// <summary>
        /// Creates the two child sets and the self-referencing portalseccoes1 set empty, so a new
        /// object can take children without a null check.
        /// </summary>
        public portalseccoes()
        {
            this.portalseccoes_images = new HashSet<portalseccoes_images>();
            this.portalseccoes_traducoes = new HashSet<portalseccoes_traducoes>();
            this.portalseccoes1 = new HashSet<portalseccoes>();
        }
    
        /// <summary>
        /// The key is a string, so child rows such as portalseccoes_images and
        /// portalseccoes_traducoes carry string foreign-key fields to match it.
        /// </summary>
        public string Id { get; set; }
        public string Title { get; set; }
        public string TitleStyle { get; set; }
        public string Subtitle { get; set; }
        public string SubtitleStyle { get; set; }
        public string Text { get; set; }
        public string TextStyle { get; set; }
        public string FooterText { get; set; }
        public string FooterStyle { get; set; }
        public string ImagesStyle { get; set; }
        public string Parameters { get; set; }
        public string FormView { get; set; }
        public Nullable<short> SectionOrder { get; set; }
        public Nullable<short> SectionType { get; set; }
        public string SectionFilter { get; set; }
        public Nullable<short> ItemLayout { get; set; }
        public Nullable<short> CardSize { get; set; }
        public Nullable<System.Guid> ProId { get; set; }
        public bool PaginaActividades { get; set; }
        public bool PaginaShoppingCart { get; set; }
        public bool stepPaymentMethod { get; set; }
        public bool RedirectButton { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        /// <summary>
        /// The operator fields here are strings, while portalseccoes_images uses nullable Guids, so
        /// values from the two cannot be compared without conversion.
        /// </summary>
        public string OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public string OpModified { get; set; }
        public Nullable<bool> Published { get; set; }
        public string CopiedFrom { get; set; }
        public Nullable<short> LoginFlow { get; set; }
    
        public virtual ICollection<portalseccoes_images> portalseccoes_images { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
        public virtual ICollection<portalseccoes_traducoes> portalseccoes_traducoes { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
        public virtual ICollection<portalseccoes> portalseccoes1 { get; set; }
        public virtual portalseccoes portalseccoes2 { get; set; }
    }
}
