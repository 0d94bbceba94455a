/*
 * Financial request with a debt date, optional extract and payment-method sections, the debts and
 * centers to act on, and three include flags that default to true.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FinancialInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string DebtDate { get; set; }

        [DataMember]
        public bool ReturnExtract { get; set; }

        [DataMember]
        public bool ReturnPaymentMethods { get; set; }

        [DataMember]
        public string ExtractStartDate { get; set; }

        [DataMember]
        public string ExtractEndDate { get; set; }

        /// <summary>
        /// Debts is null when omitted from the payload, not an empty list.
        /// </summary>
        [DataMember]
        public List<DebtInputParameters> Debts { get; set; }

        [DataMember]
        public IEnumerable<string> Centers { get; set; }

        [DataMember]
        public bool IncludeFiles { get; set; } = true;

        [DataMember]
        public bool IncludeTaxImages { get; set; } = true;

        [DataMember]
        public bool IncludePaymentPeriods { get; set; } = true;

        /// <summary>
        /// DataContractSerializer bypasses property initializers, so this callback first sets all
        /// three include flags to true. Any values present in the payload then overwrite them.
        /// </summary>
        [OnDeserializing]
        private void SetIncludeDefaults(StreamingContext context)
        {
            IncludeFiles = true;
            IncludeTaxImages = true;
            IncludePaymentPeriods = true;
        }
    }
}
