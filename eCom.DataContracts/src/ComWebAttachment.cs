using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Communication methods for eCom (Web service version)
    /// </summary>
    [DataContract]
    public class ComWebAttachment : IComWebAttachment
    {
        /// <summary>
        /// Base64 text so the payload survives text-only web transports; decode it before use.
        /// </summary>
        [DataMember]  public string AttachmentBase64 { get; set; }
        [DataMember]  public string Name { get; set; }
        [DataMember]  public string MimeType { get; set; }
    }
}
