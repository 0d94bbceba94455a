using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Service Image
    /// </summary>
    [DataContract]
    public class ActivityImage
    {
        /// <summary>
        /// Id of the Image
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Image binary so that we can use it in email service to show the image
        /// </summary>
        [DataMember]
        public byte[] ImageBlob { get; set; }

        /// <summary>
        /// Image link
        /// </summary>
        [DataMember]
        public string Image { get; set; }

        /// <summary>
        /// ImageMIME
        /// </summary>
        [DataMember]
        public string MimeType { get; set; }
    }
}
