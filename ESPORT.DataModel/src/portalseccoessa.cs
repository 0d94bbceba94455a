/*
 * Holds one row keyed by a string Id with the styled text fields, order, type, filter, layout and
 * card-size codes of portalseccoes. It adds a nullable DeviceId and a SectionGroup string. It owns
 * sets of portalseccoessa_images and portalseccoessa_traducoes rows and links to one spoprojectos
 * and two Users objects. It has no self-reference and no Published, CopiedFrom, RedirectButton or
 * LoginFlow field.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalseccoessa
    {
        /// <summary>
        /// Only the two child sets need to start empty here, since this class has no
        /// self-referencing collection.
        /// </summary>
        public portalseccoessa()
        {
            this.portalseccoessa_images = new HashSet<portalseccoessa_images>();
            this.portalseccoessa_traducoes = new HashSet<portalseccoessa_traducoes>();
        }
    
        public string Id { get; set; }
        /// <summary>
        /// Nullable int, so a row can be left without a DeviceId, and null and zero are different
        /// values.
        /// </summary>
        public Nullable<int> DeviceId { get; set; }
        public string Title { get; set; }
        public string TitleStyle { get; set; }
        public string Subtitle { get; set; }
        public string SubtitleStyle { get; set; }
        public string Text { get; set; }
        public string TextStyle { get; set; }
        public string FooterText { get; set; }
        public string FooterStyle { get; set; }
        public string ImagesStyle { get; set; }
        public string FormView { get; set; }
        public string SectionGroup { get; set; }
        public Nullable<short> SectionOrder { get; set; }
        public Nullable<short> SectionType { get; set; }
        public string SectionFilter { get; set; }
        public Nullable<short> ItemLayout { get; set; }
        public Nullable<short> CardSize { get; set; }
        public Nullable<System.Guid> ProId { get; set; }
        public bool PaginaActividades { get; set; }
        public bool PaginaShoppingCart { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public string OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public string OpModified { get; set; }
        public string Parameters { get; set; }
    
        public virtual ICollection<portalseccoessa_images> portalseccoessa_images { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
        public virtual ICollection<portalseccoessa_traducoes> portalseccoessa_traducoes { get; set; }
    }
}
