/*
 * Holds one image row keyed by int Id and tied to a portalseccoesapp through the string
 * PortalSeccoesId, with image bytes, MIME type, file name, title, description and nullable type
 * and order codes. Unlike portalseccoes_images, it has no Thumbnail, Width or Height, and its
 * operator fields are strings linked to two Users objects.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalseccoesapp_imagens
    {
        public int Id { get; set; }
        public string PortalSeccoesId { get; set; }
        public byte[] Image { get; set; }
        public string MimeType { get; set; }
        public string FileName { get; set; }
        public string ImageTitle { get; set; }
        public string ImageDescription { get; set; }
        public Nullable<int> ImageType { get; set; }
        public Nullable<short> ImageOrder { get; set; }
        public Nullable<System.DateTime> DtInserted { get; set; }
        public string OpInserted { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public string OpModified { get; set; }
    
        public virtual portalseccoesapp portalseccoesapp { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
    }
}
