/*
 * Request contract for class schedule queries over the shared GeneralInputParameters members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ClassScheduleInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public List<Guid?> ProjectIds { get; set; }

        [DataMember]
        public Guid? RootProjectId { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public Guid? PersonId { get; set; }

        /// <summary>
        /// MaximumTimesPerWeek arrives as 0 when omitted, but the age bounds stay null, so a
        /// missing age limit differs from a zero limit.
        /// </summary>
        [DataMember]
        public int MaximumTimesPerWeek { get; set; }

        [DataMember]
        public int? MinimumAge { get; set; }

        [DataMember]
        public int? MaximumAge { get; set; }

        [DataMember]
        public bool GetUserClassInfo { get; set; }
    }
}
