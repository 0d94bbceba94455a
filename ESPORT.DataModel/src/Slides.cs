/*
 * Slide record with a status, an optional order, title and description text, image bytes with a
 * file name and MIME type, and nullable audit fields for insert and modify.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class Slides
    {
        public int Id { get; set; }
        public bool Status { get; set; }
        /// <summary>
        /// This is nullable, so a slide may have no position.
        /// </summary>
        public Nullable<int> SlideOrder { get; set; }
        public string SlideTitle { get; set; }
        public string SlideDescritpion { get; set; }
        public byte[] SlideImage { get; set; }
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public Nullable<Guid> OpInserted { get; set; }
        public Nullable<DateTime> DtInserted { get; set; }
        public Nullable<Guid> OpModified { get; set; }
        public Nullable<DateTime> DtModified { get; set; }
    }
}
