/*
 * Request contract for check-in calls. The dates and Time travel as text, Type uses the
 * DeviceTypes enum, and the remaining ids are nullable.
 */
using ESPORT.Enums;
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class CheckinInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string EndDate { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public DeviceTypes Type { get; set; }

        [DataMember]
        public Guid? ScheduleId { get; set; }

        [DataMember]
        public Guid? CheckinId { get; set; }

        [DataMember]
        public Guid? OperId { get; set; }

        [DataMember]
        public bool? EntranceSchedules { get; set; }

        /// <summary>
        /// Manual is not nullable, so it arrives as false when omitted, while EntranceSchedules
        /// stays null.
        /// </summary>
        [DataMember]
        public bool Manual { get; set; }

        [DataMember]
        public string Time { get; set; }
    }
}
