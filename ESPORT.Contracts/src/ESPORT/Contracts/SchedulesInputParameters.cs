using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Filter lists and nullable flags. A null value leaves that filter unset.
    /// </summary>
    [DataContract]
    public class SchedulesInputParameters : GeneralInputParameters
    {
        [DataMember]
        public List<string> IdsLst { get; set; }

        [DataMember]
        public List<string> CprIdsLst { get; set; }

        [DataMember]
        public List<string> ProfessionalsIdsLst { get; set; }

        [DataMember]
        public List<string> CenIdsLst { get; set; }

        [DataMember]
        public bool? Status { get; set; }

        [DataMember]
        public Guid? ProId { get; set; }

        [DataMember]
        public string CenId { get; set; }

        [DataMember]
        public string Date { get; set; }

        /// <summary>
        /// DateIns is a separate string from Date, so the two can differ within one request.
        /// </summary>
        [DataMember]
        public string DateIns { get; set; }

        /// <summary>
        /// Used for minimum 'ins_dtinsinscricao' filter value.
        /// It's not taking into account with null value.
        /// </summary>
        [DataMember]
        public int? ThorMin { get; set; }

        /// <summary>
        /// Used for maximum 'ins_dtinsinscricao' filter value.
        /// It's taking into account with null value.
        /// </summary>
        [DataMember]
        public int? ThorMax { get; set; }

        /// <summary>
        /// Plain bools default to false, while Renewed and Today can also be null.
        /// </summary>
        [DataMember]
        public bool CheckInscEA { get; set; }

        [DataMember]
        public bool CheckIndNull { get; set; }

        [DataMember]
        public bool? Renewed { get; set; }

        [DataMember]
        public bool? Today { get; set; }
    }
}
