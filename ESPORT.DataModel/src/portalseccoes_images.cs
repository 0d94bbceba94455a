/*
 * Holds one image row keyed by int Id that belongs to a portalseccoes through the string
 * PortalSeccoesId. It stores both full Image bytes and a Thumbnail byte array, with optional Width
 * and Height. It also has a nullable ImageType code, a nullable ImageOrder and nullable Guid
 * insert and modify operators.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalseccoes_images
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
        public byte[] Thumbnail { get; set; }
        public Nullable<int> Width { get; set; }
        public Nullable<int> Height { get; set; }

        public virtual portalseccoes portalseccoes { get; set; }
    }
}
