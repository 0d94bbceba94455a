/*
 * Holds one row keyed by int Id with its own Title, Subtitle, Text and FooterText for a
 * portalseccoes, reached through the string PsaId. It is tied to a spopaises row through the
 * string Country, with string operator fields linked to two Users objects.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalseccoes_traducoes
    {
        public int Id { get; set; }
        public string PsaId { get; set; }
        public string Country { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Text { get; set; }
        public string FooterText { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public string OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public string OpModified { get; set; }
    
        public virtual spopaises spopaises { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
        public virtual portalseccoes portalseccoes { get; set; }
    }
}
