/*
 * Holds one user photo as raw bytes with its MIME type and file name.
 */
namespace ESPORT.DataModel
{
    public class UsersPhotos
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public byte[] Photo { get; set; }
        public string MimeType { get; set; }
        public string FileName { get; set; }
        public virtual Users Users { get; set; }
    }
}
