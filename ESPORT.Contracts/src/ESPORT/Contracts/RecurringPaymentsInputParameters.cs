/*
 * Recurring-payment request keyed by phone, center and transaction id. GetPaymentMethod is false
 * unless the payload sets it.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class RecurringPaymentsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string CenId { get; set; }

        [DataMember]
        public string TransactionId { get; set; }

        [DataMember]
        public bool GetPaymentMethod { get; set; }
    }
}
