using System.IO;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Document Stream
    /// </summary>
    [DataContract]
    public class Document
    {
        /// <summary>
        /// Document Stream - base_64
        /// </summary>
        [DataMember]
        public string PDF { get; set; }

    }
}
