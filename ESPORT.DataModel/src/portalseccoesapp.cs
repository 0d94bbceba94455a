/*
 * Holds one row keyed by a string Id with the text, order, type, filter and page-flag fields of
 * portalseccoes. It lacks that class's style strings, item layout, card size, login flow,
 * stepPaymentMethod and spoprojectos link. It owns sets of portalseccoesapp_imagens and
 * portalseccoesapp_traducoes rows and links to two Users objects. It refers to itself through
 * portalseccoesapp1 and portalseccoesapp2.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalseccoesapp
    {
        /// <summary>
        /// Creates all three collections empty, the self-referencing one included, so children can
        /// be added to a new object at once.
        /// </summary>
        public portalseccoesapp()
        {
            this.portalseccoesapp_imagens = new HashSet<portalseccoesapp_imagens>();
            this.portalseccoesapp_traducoes = new HashSet<portalseccoesapp_traducoes>();
            this.portalseccoesapp1 = new HashSet<portalseccoesapp>();
        }
    
        public string Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Text { get; set; }
        public string FooterText { get; set; }
        public string Parameters { get; set; }
        public string FormView { get; set; }
        public Nullable<short> SectionOrder { get; set; }
        public Nullable<short> SectionType { get; set; }
        public string SectionFilter { get; set; }
        /// <summary>
        /// Kept as a nullable Guid, but unlike portalseccoes, no navigation property goes with it
        /// here.
        /// </summary>
        public Nullable<System.Guid> ProId { get; set; }
        public bool PaginaActividades { get; set; }
        public bool PaginaShoppingCart { get; set; }
        public bool RedirectButton { get; set; }
        public Nullable<bool> Published { get; set; }
        public string CopiedFrom { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public string OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public string OpModified { get; set; }
    
        public virtual ICollection<portalseccoesapp_imagens> portalseccoesapp_imagens { get; set; }
        public virtual ICollection<portalseccoesapp_traducoes> portalseccoesapp_traducoes { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
        public virtual ICollection<portalseccoesapp> portalseccoesapp1 { get; set; }
        public virtual portalseccoesapp portalseccoesapp2 { get; set; }
    }
}
