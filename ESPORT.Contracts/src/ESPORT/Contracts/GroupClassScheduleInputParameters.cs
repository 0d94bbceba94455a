/*
 * Request contract for group class schedule queries. It carries both a single CenterId and a
 * CenIdsLst list, with Date and EndDate as text, on top of the shared GeneralInputParameters
 * members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class GroupClassScheduleInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string EndDate { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public List<string> CenIdsLst { get; set; }

        [DataMember]
        public Guid? ProjectId { get; set; }

        [DataMember]
        public Guid? PersonId { get; set; }

        [DataMember]
        public Guid? HomId { get; set; }

        [DataMember]
        public bool? EntranceSchedules { get; set; }

        /// <summary>
        /// GetUserClassInfo defaults to false when omitted, while EntranceSchedules stays null.
        /// </summary>
        [DataMember]
        public bool GetUserClassInfo { get; set; }
    }
}
