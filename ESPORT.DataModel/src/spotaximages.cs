/*
 * Entity type holding an image as bytes, with a file name, an optional spotaxas link and audit
 * fields. There are two user navigations, spoindusers and spoindusers1.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spotaximages
    {
        public System.Guid txi_id { get; set; }
        public Nullable<System.Guid> txi_taxid { get; set; }
        /// <summary>
        /// The full image is loaded along with the row.
        /// </summary>
        public byte[] txi_image { get; set; }
        public string txi_nomedoficheirocomextensao { get; set; }
        public Nullable<System.Guid> txi_opinsert { get; set; }
        public Nullable<System.DateTime> txi_dtinsert { get; set; }
        public Nullable<System.Guid> txi_opmodified { get; set; }
        public Nullable<System.DateTime> txi_dtmodified { get; set; }
    
        public virtual spotaxas spotaxas { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
