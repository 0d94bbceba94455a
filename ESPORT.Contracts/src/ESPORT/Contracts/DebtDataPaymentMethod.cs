/*
 * Serialised payment-method details of a debt payment: reference, account, fiscal and client
 * contact fields, plus billing and shipping addresses of the nested AddressData type.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Payment method data sent with a debt payment
    /// </summary>
    [DataContract]
    public class DebtDataPaymentMethod
    {
        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string AccountId { get; set; }

        [DataMember]
        public string FiscalNumber { get; set; }

        [DataMember]
        public string NIF { get; set; }

        [DataMember]
        public string ClientEmail { get; set; }

        [DataMember]
        public string ClientPhone { get; set; }

        /// <summary>
        /// Billing and shipping share AddressData, which differs from the CreditCard.AddressInfo
        /// used by TransactionRequestModel.
        /// </summary>
        [DataMember]
        public AddressData BillingAddress { get; set; }

        [DataMember]
        public AddressData ShippingAddress { get; set; }

        /// <summary>
        /// Splits the street into two lines and has no City field, unlike CreditCard.AddressInfo.
        /// </summary>
        [DataContract]
        public class AddressData
        {
            [DataMember]
            public string AddressLine1 { get; set; }

            [DataMember]
            public string AddressLine2 { get; set; }

            [DataMember]
            public string Locality { get; set; }

            [DataMember]
            public string Country { get; set; }

            [DataMember]
            public string PostalCode { get; set; }
        }
    }
}
