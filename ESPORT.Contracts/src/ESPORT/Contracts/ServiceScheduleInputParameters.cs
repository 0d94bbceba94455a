/*
 * Request contract for service schedule queries with a text Date and CenterId. PersonId, ProfId,
 * TaxId, ProjectId and Segment are nullable filters that stay null when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ServiceScheduleInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public Guid? PersonId { get; set; }

        [DataMember]
        public Guid? ProfId { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public Guid? ProjectId { get; set; }

        [DataMember]
        public int? Segment { get; set; }
    }
}
