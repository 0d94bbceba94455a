/*
 * Holds one set of text fields linked to a sponoticias record: an int id, a guid reference, a
 * country string, a title, text, a summary, an app text and audit fields. It also references
 * spopaises and two spoindividuos records. Its properties use PascalCase names instead of a shared
 * prefix.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class sponoticias_traducoes
    {
        public int Id { get; set; }
        public Nullable<System.Guid> NotId { get; set; }
        public string Country { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Summary { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public Nullable<System.Guid> OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public Nullable<System.Guid> OpModified { get; set; }
        public string TextApp { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }
        /// <summary>
        /// Second spoindividuos reference, separate from spoindividuos.
        /// </summary>
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual sponoticias sponoticias { get; set; }
        public virtual spopaises spopaises { get; set; }
    }
}
