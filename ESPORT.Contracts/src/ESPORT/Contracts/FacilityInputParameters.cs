/*
 * Facility request parameters. IsEvaluation is false when absent, Date is an unparsed string, and
 * ProjectId stays null unless it is sent.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FacilityInputParameters : GeneralInputParameters
    {
        [DataMember]
        public bool IsEvaluation { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public Guid? ProjectId { get; set; }
    }
}
