/*
 * Request contract for reservation schedule queries. Date is text, the ids and SegId are nullable,
 * and IsEvaluation defaults to false when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ReservationScheduleInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public Guid? PersonId { get; set; }

        [DataMember]
        public int? SegId { get; set; }

        [DataMember]
        public Guid? ProjectId { get; set; }

        [DataMember]
        public bool IsEvaluation { get; set; }
    }
}
