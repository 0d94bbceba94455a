/*
 * Small request contracts, each adding one or a few fields to GeneralInputParameters: a capacity
 * query by date, a dynamic form question selector, and voucher lookup options.
 */
using System.Runtime.Serialization;
using ESPORT.Contracts;

namespace ESPORT.Contracts
{
    [DataContract]
    public class EventCapacityInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }
    }

    [DataContract]
    public class DynamicFormParameters : GeneralInputParameters
    {
        [DataMember]
        public short? DynamicFormQuestion { get; set; }
    }

    [DataContract]
    public class UserVouchersInputParameters : GeneralInputParameters
    {
        [DataMember]
        public bool Validate { get; set; }

        [DataMember]
        public bool DontCheckStatus { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        /// <summary>
        /// Serialized as transactionId, matching the lowercase property name.
        /// </summary>
        [DataMember]
        public string transactionId { get; set; }
    }
}
