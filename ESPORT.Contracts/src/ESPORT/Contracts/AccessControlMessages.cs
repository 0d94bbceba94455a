/*
 * Describes one access-control message entry as a data contract: a code, its text, entry, exit and
 * user-defined flags, and a start and end value.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControlMessages
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public Nullable<bool> AtExit { get; set; }
        [DataMember]
        public Nullable<bool> AtEntry { get; set; }
        [DataMember]
        public Nullable<bool> UserDefined { get; set; }
        /// <summary>
        /// StartAt and EndAt are strings, so no time format is enforced here.
        /// </summary>
        [DataMember]
        public string StartAt { get; set; }
        [DataMember]
        public string EndAt { get; set; }
    }
}
