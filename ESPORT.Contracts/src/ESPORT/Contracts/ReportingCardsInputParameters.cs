/*
 * Reporting-card request holding card ids, a base option and a Parameters string, sharing and keep
 * flags, an optional ReportingConfCard, and lists of billing centers and of users to add or
 * remove.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class ReportingCardsInputParameters : GeneralInputParameters {
        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public int? RcdId { get; set; }

        [DataMember]
        public int? NextRcdId { get; set; }

        [DataMember]
        public short? BaseOption { get; set; }

        [DataMember]
        public string Parameters { get; set; }

        [DataMember]
        public bool IsShared { get; set; }

        [DataMember]
        public bool KeepCards { get; set; }

        [DataMember]
        public ReportingConfCard Card { get; set; }

        [DataMember]
        public List<string> AvailableCentersForBilling { get; set; }

        /// <summary>
        /// Both user lists are null when omitted, not empty.
        /// </summary>
        [DataMember]
        public List<string> AddUsersIds { get; set; }

        [DataMember]
        public List<string> RemoveUsersIds { get; set; }
    }
}
