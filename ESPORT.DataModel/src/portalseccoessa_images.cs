/*
 * Holds one image row keyed by int Id and tied to a portalseccoessa through the string
 * PortalSeccoesId. It has image bytes, MIME type, file name, title, description and nullable type
 * and order codes. Its operator fields are nullable Guids, unlike the string ones on its parent.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalseccoessa_images
    {
        public int Id { get; set; }
        public string PortalSeccoesId { get; set; }
        public byte[] Image { get; set; }
        public string MimeType { get; set; }
        public string FileName { get; set; }
        public string ImageTitle { get; set; }
        public string ImageDescription { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public Nullable<System.Guid> OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public Nullable<System.Guid> OpModified { get; set; }
        public Nullable<int> ImageType { get; set; }
        public Nullable<short> ImageOrder { get; set; }
    
        public virtual portalseccoessa portalseccoessa { get; set; }
    }
}
