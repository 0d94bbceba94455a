/*
 * Request contract for center queries that adds filters to the shared GeneralInputParameters
 * members and is also the base of CenterProjectInputParameters.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class CenterInputParameters : GeneralInputParameters
    {
        [DataMember]
        public int? EmpId { get; set; }

        [DataMember]
        public bool? Status { get; set; }

        /// <summary>
        /// All and ScheduleType are not nullable, so an omitted value arrives as false and as the
        /// zero value of ScheduleTypes, while Status and HasSchedules stay null.
        /// </summary>
        [DataMember]
        public bool All { get; set; }

        [DataMember]
        public bool? HasSchedules { get; set; }

        [DataMember]
        public ScheduleTypes ScheduleType { get; set; }

        [DataMember]
        public Guid? ProjectId { get; set; }

        [DataMember]
        public string Area { get; set; }

        [DataMember]
        public string CenId { get; set; }

        [DataMember]
        public List<string> Profiles { get; set; }
    }
}
