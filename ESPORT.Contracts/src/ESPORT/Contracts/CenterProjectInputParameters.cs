/*
 * Extends CenterInputParameters, so a request carries the center filters and the shared
 * GeneralInputParameters members together with these id lists, date and waiting-list options.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class CenterProjectInputParameters : CenterInputParameters
    {
        [DataMember]
        public List<string> IdsLst { get; set; }

        [DataMember]
        public List<string> CenIdsLst { get; set; }

        [DataMember]
        public List<string> ProIdsLst { get; set; }

        /// <summary>
        /// Date is a nullable DateTime here, unlike the string dates in most sibling contracts, so
        /// the serializer's own date format applies and an omitted date stays null.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public bool BySchedule { get; set; }

        [DataMember]
        public int? ThorMin { get; set; }

        [DataMember]
        public int? ThorMax { get; set; }

        [DataMember]
        public bool CheckES { get; set; }

        [DataMember]
        public bool Today { get; set; }

        [DataMember]
        public bool ByWaitingList { get; set; }

        [DataMember]
        public string WLType { get; set; }

        [DataMember]
        public int? WLSituation { get; set; }
    }
}
