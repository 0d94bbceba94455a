/*
 * Data contract pairing an integer ReaderId with the string Data read for it.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ReaderData
    {
        [DataMember]
        public int ReaderId { get; set; }
        [DataMember]
        public string Data { get; set; }
    }
}
