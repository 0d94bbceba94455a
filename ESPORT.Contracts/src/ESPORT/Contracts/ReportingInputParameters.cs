/*
 * Reporting request with an optional RcId that stays null when not sent.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class ReportingInputParameters : GeneralInputParameters {
        [DataMember]
        public int? RcId { get; set; }
    }
}
