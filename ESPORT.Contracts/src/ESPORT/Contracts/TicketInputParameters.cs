/*
 * Request contract for ticket queries. Date and CenterId are text, and OnlyFavorites, FacilityId,
 * EventId and FamilyId are nullable, so they stay null when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class TicketInputParameters : GeneralInputParameters
    {
        [DataMember]
        public bool? OnlyFavorites { get; set; }

        [DataMember]
        public Guid? FacilityId { get; set; }

        [DataMember]
        public Guid? EventId { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public string Filter { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public int? FamilyId { get; set; }
    }
}
