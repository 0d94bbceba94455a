/*
 * Data contract for one license entry with an Id, Name, Code and Link, two separate booleans
 * Status and IsLicensed, and an optional Date.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class License
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public bool Status { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Link { get; set; }
        /// <summary>
        /// Independent of Status; the class does not tie the two flags together.
        /// </summary>
        [DataMember]
        public bool IsLicensed { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
    }
}
