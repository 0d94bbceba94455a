/*
 * Holds one image row keyed by Id, storing the image bytes with a MIME type, file name, title and
 * description. It also holds nullable Guid and DateTime pairs for insert and modify. It has a
 * nullable PortalPacotesId beside a portalpacotes link, and two spoindusers links.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalpacotes_images
    {
        public int Id { get; set; }
        public Nullable<int> PortalPacotesId { get; set; }
        public byte[] Image { get; set; }
        public string MimeType { get; set; }
        public string FileName { get; set; }
        public string ImageTitle { get; set; }
        public string ImageDescription { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public Nullable<System.Guid> OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public Nullable<System.Guid> OpModified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual portalpacotes portalpacotes { get; set; }
    }
}
