/*
 * Request contract for waiting-list calls over the shared GeneralInputParameters members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class WaitingListInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public bool? Status { get; set; }

        /// <summary>
        /// HomIds and HomIdsOld are separate lists of nullable Guids. A request can send both a
        /// current set and an old set, and either list may contain null entries.
        /// </summary>
        [DataMember]
        public List<Guid?> HomIds { get; set; }

        [DataMember]
        public List<Guid?> HomIdsOld { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public Guid? ProId { get; set; }

        [DataMember]
        public string CenId { get; set; }

        [DataMember]
        public int? DesId { get; set; }

        [DataMember]
        public int? Situation { get; set; }

        [DataMember]
        public string Date { get; set; }

        /// <summary>
        /// MaxInsc and IsTransfer arrive as 0 and false when omitted, while Situation and DesId
        /// stay null.
        /// </summary>
        [DataMember]
        public int MaxInsc { get; set; }

        [DataMember]
        public string Obs { get; set; }

        [DataMember]
        public bool IsTransfer { get; set; }

        [DataMember]
        public Guid? OperID { get; set; }
    }
}
