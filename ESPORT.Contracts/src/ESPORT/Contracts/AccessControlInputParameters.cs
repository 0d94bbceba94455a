/*
 * Access-control query for a center and an optional Date. Each Get flag is a plain bool, so it
 * arrives as false when left out.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class AccessControlInputParameters : GeneralInputParameters {
        [DataMember]
        public string CenId { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public bool GetCurrentPeopleCenter { get; set; }

        [DataMember]
        public bool GetPeoplePerHour { get; set; }

        [DataMember]
        public bool GetCurrentPeopleClasses { get; set; }

        /// <summary>
        /// Hour is non-nullable, so an omitted value deserializes as 0.
        /// </summary>
        [DataMember]
        public int Hour { get; set; }
    }
}
