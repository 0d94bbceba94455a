/*
 * Holds one row keyed by int Id with its own Title, Subtitle, Text and FooterText for a
 * portalseccoesapp, found through the string PortalSeccoesId. It is tied to a spopaises row
 * through the string Country, with string operator fields linked to two Users objects.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalseccoesapp_traducoes
    {
        public int Id { get; set; }
        public string PortalSeccoesId { get; set; }
        public string Country { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Text { get; set; }
        public string FooterText { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public string OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public string OpModified { get; set; }
    
        public virtual portalseccoesapp portalseccoesapp { get; set; }
        public virtual spopaises spopaises { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
    }
}
