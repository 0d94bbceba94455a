/*
 * Serializable record for one consent entry, carried in the Consents lists of BlackListLink,
 * BlackListPolicy and BlackListUnit; the data contract serializer writes only the [DataMember]
 * properties.
 */
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Information about a bk list email consent
    /// </summary>
    [DataContract]
    public class BlackListConsent : IComConsent
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public int InnerID { get; set; }
        [DataMember] public int AppID { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string Definition { get; set; }
        /// <summary>
        /// IsBlacked, Implicit and Status are independent flags, and nothing in this type keeps
        /// them consistent with each other.
        /// </summary>
        [DataMember] public bool IsBlacked { get; set; }
        [DataMember] public bool Implicit { get; set; }
        [DataMember] public bool Status { get; set; }
    }
}
