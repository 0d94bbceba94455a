/*
 * Attachment held as raw bytes with a name and MIME type; ComWebAttachment carries the same kind
 * of content as a base64 string instead.
 */
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Communication methods for eCom
    /// </summary>
    [DataContract]
    public class ComAttachment : IComAttachment
    {
        [DataMember] public byte[] Attachment { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string MimeType { get; set; }
    }
}
