using System.Runtime.Serialization;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Communication methods for eCom
    /// </summary>

    [DataContract]
    public class ComWebResult
    {
        /// <summary>
        /// Echoes the ID of the message this result refers to.
        /// </summary>
        [DataMember] public string ID { get; set; }
        [DataMember] public bool Success { get; set; }
        /// <summary>
        /// Error is text rather than an exception, keeping the result simple for web clients.
        /// </summary>
        [DataMember] public string Error { get; set; }
    }
}
