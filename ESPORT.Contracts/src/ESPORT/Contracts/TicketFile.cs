using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// A file of a ticket package (terms and conditions)
    /// </summary>
    [DataContract]
    public class TicketFile
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Filename { get; set; }

        [DataMember]
        public string MimeType { get; set; }
    }
}
