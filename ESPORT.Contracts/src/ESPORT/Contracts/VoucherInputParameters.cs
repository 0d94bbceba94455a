/*
 * Request contract for voucher queries over the shared GeneralInputParameters members.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class VoucherInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string CenId { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        /// <summary>
        /// sku and transactionId are lower-case, and a DataMember without a Name takes the member
        /// name, so their serialized element names are lower-case too.
        /// </summary>
        [DataMember]
        public string sku { get; set; }

        [DataMember]
        public string transactionId { get; set; }

        [DataMember]
        public string VoiExternalId { get; set; }

        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public string Filter { get; set; }

        [DataMember]
        public bool ExcludeDetails { get; set; }
    }
}
