/*
 * User-access query over a StartDate to EndDate string range, with an optional Type and a
 * GetWeekMaxPossible flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class UserAccessInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string StartDate { get; set; }

        [DataMember]
        public string EndDate { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public bool GetWeekMaxPossible { get; set; }
    }
}
