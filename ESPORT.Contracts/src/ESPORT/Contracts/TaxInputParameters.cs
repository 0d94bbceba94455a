/*
 * Adds Unidut and ProId as strings, and Segment and ProfId as nullable values, to the shared
 * GeneralInputParameters members.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class TaxInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Unidut { get; set; }

        [DataMember]
        public string ProId { get; set; }

        [DataMember]
        public int? Segment { get; set; }

        [DataMember]
        public Guid? ProfId { get; set; }
    }
}
