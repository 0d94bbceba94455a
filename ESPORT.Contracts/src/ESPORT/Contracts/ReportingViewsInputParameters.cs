/*
 * Reporting-view filters: ids, a Start and End string range, Day and Month, a NoEnd flag, and two
 * lists of state types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ReportingViewsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public List<string> IdsLst { get; set; }

        [DataMember]
        public string Start { get; set; }

        [DataMember]
        public string End { get; set; }

        [DataMember]
        public int Day { get; set; }

        [DataMember]
        public int Month { get; set; }

        [DataMember]
        public bool NoEnd { get; set; }

        /// <summary>
        /// The elements are int?, so either list may hold null entries.
        /// </summary>
        [DataMember]
        public List<int?> StateTypes { get; set; }

        [DataMember]
        public List<int?> OldStateTypes { get; set; }
    }
}
