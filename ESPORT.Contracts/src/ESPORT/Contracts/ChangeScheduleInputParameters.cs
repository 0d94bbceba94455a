/*
 * Request contract for schedule-change calls. It carries the target ids, text dates and a weekly
 * count on top of the shared GeneralInputParameters members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ChangeScheduleInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? InsId { get; set; }

        /// <summary>
        /// The list elements are nullable Guids, so a null entry can appear inside the list.
        /// </summary>
        [DataMember]
        public List<Guid?> ItemIds { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string MinDate { get; set; }

        [DataMember]
        public int TimesPerWeek { get; set; }

        [DataMember]
        public bool IsWaitingList { get; set; }

        [DataMember]
        public Guid? OperID { get; set; }
    }
}
