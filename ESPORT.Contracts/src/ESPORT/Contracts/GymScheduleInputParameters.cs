/*
 * Request contract for gym schedule queries: a text Date, a CenterId, an optional PersonId and a
 * GetUserClassInfo flag that defaults to false.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class GymScheduleInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public Guid? PersonId { get; set; }

        [DataMember]
        public bool GetUserClassInfo { get; set; }
    }
}
