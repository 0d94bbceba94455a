using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// An image file of a cart item: its image id, directory and file name
    /// </summary>
    [DataContract]
    public class FileDto
    {
        [DataMember]
        public Guid? ImageId { get; set; }

        [DataMember]
        public string DirectoryName { get; set; }

        [DataMember]
        public string FileName { get; set; }
    }
}
